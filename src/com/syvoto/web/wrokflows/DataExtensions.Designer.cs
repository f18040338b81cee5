namespace com.syvoto.web.wrokflows {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.NotificationStateModes")]
	public partial class NotificationStateMode : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _NotificationStateModeId;
		
		private string _UserName;
		
		private long _NotificationStateId;
		
		private long _NotificationModeId;
		
		private EntityRef<NotificationMode> _NotificationMode;
		
		private EntityRef<NotificationState> _NotificationState;
		
    #region Extensibility Method Definitions
    partial void OnNotificationStateModeIdChanging(long value);
    partial void OnNotificationStateModeIdChanged();
    partial void OnUserNameChanging(string value);
    partial void OnUserNameChanged();
    partial void OnNotificationStateIdChanging(long value);
    partial void OnNotificationStateIdChanged();
    partial void OnNotificationModeIdChanging(long value);
    partial void OnNotificationModeIdChanged();
    #endregion
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		public NotificationStateMode()
		{
			this._NotificationMode = default(EntityRef<NotificationMode>);
			this._NotificationState = default(EntityRef<NotificationState>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotificationStateModeId", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public long NotificationStateModeId
		{
			get
			{
				return this._NotificationStateModeId;
			}
			set
			{
				if ((this._NotificationStateModeId != value))
				{
					this.OnNotificationStateModeIdChanging(value);
					this.SendPropertyChanging();
					this._NotificationStateModeId = value;
					this.SendPropertyChanged("NotificationStateModeId");
					this.OnNotificationStateModeIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserName", DbType="NVarChar(250) NOT NULL", CanBeNull=false)]
		public string UserName
		{
			get
			{
				return this._UserName;
			}
			set
			{
				if ((this._UserName != value))
				{
					this.OnUserNameChanging(value);
					this.SendPropertyChanging();
					this._UserName = value;
					this.SendPropertyChanged("UserName");
					this.OnUserNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotificationStateId", DbType="BigInt NOT NULL")]
		public long NotificationStateId
		{
			get
			{
				return this._NotificationStateId;
			}
			set
			{
				if ((this._NotificationStateId != value))
				{
					if (this._NotificationState.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnNotificationStateIdChanging(value);
					this.SendPropertyChanging();
					this._NotificationStateId = value;
					this.SendPropertyChanged("NotificationStateId");
					this.OnNotificationStateIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotificationModeId", DbType="BigInt NOT NULL")]
		public long NotificationModeId
		{
			get
			{
				return this._NotificationModeId;
			}
			set
			{
				if ((this._NotificationModeId != value))
				{
					if (this._NotificationMode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnNotificationModeIdChanging(value);
					this.SendPropertyChanging();
					this._NotificationModeId = value;
					this.SendPropertyChanged("NotificationModeId");
					this.OnNotificationModeIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="NotificationMode_NotificationStateMode", Storage="_NotificationMode", ThisKey="NotificationModeId", OtherKey="NotificationModeId", IsForeignKey=true)]
		public NotificationMode NotificationMode
		{
			get
			{
				return this._NotificationMode.Entity;
			}
			set
			{
				NotificationMode previousValue = this._NotificationMode.Entity;
				if (((previousValue != value) 
							|| (this._NotificationMode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._NotificationMode.Entity = null;
						previousValue.NotificationStateModes.Remove(this);
					}
					this._NotificationMode.Entity = value;
					if ((value != null))
					{
						value.NotificationStateModes.Add(this);
						this._NotificationModeId = value.NotificationModeId;
					}
					else
					{
						this._NotificationModeId = default(long);
					}
					this.SendPropertyChanged("NotificationMode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="NotificationState_NotificationStateMode", Storage="_NotificationState", ThisKey="NotificationStateId", OtherKey="NotificationStateId", IsForeignKey=true)]
		public NotificationState NotificationState
		{
			get
			{
				return this._NotificationState.Entity;
			}
			set
			{
				NotificationState previousValue = this._NotificationState.Entity;
				if (((previousValue != value) 
							|| (this._NotificationState.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._NotificationState.Entity = null;
						previousValue.NotificationStateModes.Remove(this);
					}
					this._NotificationState.Entity = value;
					if ((value != null))
					{
						value.NotificationStateModes.Add(this);
						this._NotificationStateId = value.NotificationStateId;
					}
					else
					{
						this._NotificationStateId = default(long);
					}
					this.SendPropertyChanged("NotificationState");
				}
			}
		}
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.NotificationInstances")]
	public partial class NotificationInstance : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _UserNotificationID;
		
		private string _UserName;
		
		private int _WorkflowInstanceId;
		
		private string _WorkflowName;
		
		private string _StateName;
		
		private string _NotificationSubject;
		
		private string _NotificationBody;
		
		private bool _NotificationSent;
		
		private System.DateTime _GenerationTime;
		
    #region Extensibility Method Definitions
    partial void OnUserNotificationIDChanging(int value);
    partial void OnUserNotificationIDChanged();
    partial void OnUserNameChanging(string value);
    partial void OnUserNameChanged();
    partial void OnWorkflowInstanceIdChanging(int value);
    partial void OnWorkflowInstanceIdChanged();
    partial void OnWorkflowNameChanging(string value);
    partial void OnWorkflowNameChanged();
    partial void OnStateNameChanging(string value);
    partial void OnStateNameChanged();
    partial void OnNotificationSubjectChanging(string value);
    partial void OnNotificationSubjectChanged();
    partial void OnNotificationBodyChanging(string value);
    partial void OnNotificationBodyChanged();
    partial void OnNotificationSentChanging(bool value);
    partial void OnNotificationSentChanged();
    partial void OnGenerationTimeChanging(System.DateTime value);
    partial void OnGenerationTimeChanged();
    #endregion
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		public NotificationInstance()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserNotificationID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int UserNotificationID
		{
			get
			{
				return this._UserNotificationID;
			}
			set
			{
				if ((this._UserNotificationID != value))
				{
					this.OnUserNotificationIDChanging(value);
					this.SendPropertyChanging();
					this._UserNotificationID = value;
					this.SendPropertyChanged("UserNotificationID");
					this.OnUserNotificationIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserName", DbType="NVarChar(500) NOT NULL", CanBeNull=false)]
		public string UserName
		{
			get
			{
				return this._UserName;
			}
			set
			{
				if ((this._UserName != value))
				{
					this.OnUserNameChanging(value);
					this.SendPropertyChanging();
					this._UserName = value;
					this.SendPropertyChanged("UserName");
					this.OnUserNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkflowInstanceId", DbType="Int NOT NULL")]
		public int WorkflowInstanceId
		{
			get
			{
				return this._WorkflowInstanceId;
			}
			set
			{
				if ((this._WorkflowInstanceId != value))
				{
					this.OnWorkflowInstanceIdChanging(value);
					this.SendPropertyChanging();
					this._WorkflowInstanceId = value;
					this.SendPropertyChanged("WorkflowInstanceId");
					this.OnWorkflowInstanceIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkflowName", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
		public string WorkflowName
		{
			get
			{
				return this._WorkflowName;
			}
			set
			{
				if ((this._WorkflowName != value))
				{
					this.OnWorkflowNameChanging(value);
					this.SendPropertyChanging();
					this._WorkflowName = value;
					this.SendPropertyChanged("WorkflowName");
					this.OnWorkflowNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StateName", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
		public string StateName
		{
			get
			{
				return this._StateName;
			}
			set
			{
				if ((this._StateName != value))
				{
					this.OnStateNameChanging(value);
					this.SendPropertyChanging();
					this._StateName = value;
					this.SendPropertyChanged("StateName");
					this.OnStateNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotificationSubject", DbType="NText NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string NotificationSubject
		{
			get
			{
				return this._NotificationSubject;
			}
			set
			{
				if ((this._NotificationSubject != value))
				{
					this.OnNotificationSubjectChanging(value);
					this.SendPropertyChanging();
					this._NotificationSubject = value;
					this.SendPropertyChanged("NotificationSubject");
					this.OnNotificationSubjectChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotificationBody", DbType="NText NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string NotificationBody
		{
			get
			{
				return this._NotificationBody;
			}
			set
			{
				if ((this._NotificationBody != value))
				{
					this.OnNotificationBodyChanging(value);
					this.SendPropertyChanging();
					this._NotificationBody = value;
					this.SendPropertyChanged("NotificationBody");
					this.OnNotificationBodyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotificationSent", DbType="Bit NOT NULL")]
		public bool NotificationSent
		{
			get
			{
				return this._NotificationSent;
			}
			set
			{
				if ((this._NotificationSent != value))
				{
					this.OnNotificationSentChanging(value);
					this.SendPropertyChanging();
					this._NotificationSent = value;
					this.SendPropertyChanged("NotificationSent");
					this.OnNotificationSentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GenerationTime", DbType="DateTime NOT NULL")]
		public System.DateTime GenerationTime
		{
			get
			{
				return this._GenerationTime;
			}
			set
			{
				if ((this._GenerationTime != value))
				{
					this.OnGenerationTimeChanging(value);
					this.SendPropertyChanging();
					this._GenerationTime = value;
					this.SendPropertyChanged("GenerationTime");
					this.OnGenerationTimeChanged();
				}
			}
		}
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
