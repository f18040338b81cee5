#pragma warning disable 1591

namespace com.syvoto.logging
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Crux")]
	public class ApplicationLogBusinessObjectsDataContext : System.Data.Linq.DataContext
	{
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		public ApplicationLogBusinessObjectsDataContext() : 
				base(global::com.syvoto.logging.Properties.Settings.Default.CruxConnectionString, mappingSource)
		{
		}

		public ApplicationLogBusinessObjectsDataContext(string connection) : 
				base(global::com.syvoto.configuration.DatabaseConnectionFactory.CreateConnection(connection), mappingSource)
		{
		}

		public ApplicationLogBusinessObjectsDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}

		public ApplicationLogBusinessObjectsDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		public ApplicationLogBusinessObjectsDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		public System.Data.Linq.Table<ApplicationLogMessage> ApplicationLogMessages
		{
			get
			{
				return this.GetTable<ApplicationLogMessage>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ApplicationLogMessages")]
	public class ApplicationLogMessage : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _MessageID;
		
		private string _MessageText;
		
		private string _MessageTypeOrSource;
		
		private string _MessageStackTrace;

		private System.DateTime _MessageDateTime;

		public ApplicationLogMessage()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MessageID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int MessageID
		{
			get
			{
				return this._MessageID;
			}
			set
			{
				if ((this._MessageID != value))
				{
					this.SendPropertyChanging();
					this._MessageID = value;
					this.SendPropertyChanged("MessageID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MessageText", DbType="NVarChar(500) NOT NULL", CanBeNull=false)]
		public string MessageText
		{
			get
			{
				return this._MessageText;
			}
			set
			{
				if ((this._MessageText != value))
				{
					this.SendPropertyChanging();
					this._MessageText = value;
					this.SendPropertyChanged("MessageText");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MessageTypeOrSource", DbType="NVarChar(500) NOT NULL", CanBeNull=false)]
		public string MessageTypeOrSource
		{
			get
			{
				return this._MessageTypeOrSource;
			}
			set
			{
				if ((this._MessageTypeOrSource != value))
				{
					this.SendPropertyChanging();
					this._MessageTypeOrSource = value;
					this.SendPropertyChanged("MessageTypeOrSource");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MessageStackTrace", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string MessageStackTrace
		{
			get
			{
				return this._MessageStackTrace;
			}
			set
			{
				if ((this._MessageStackTrace != value))
				{
					this.SendPropertyChanging();
					this._MessageStackTrace = value;
					this.SendPropertyChanged("MessageStackTrace");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MessageDateTime", DbType = "DateTime NOT NULL")]
        public System.DateTime MessageDateTime
        {
            get
            {
                return this._MessageDateTime;
            }
            set
            {
                if ((this._MessageDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._MessageDateTime = value;
                    this.SendPropertyChanged("MessageDateTime");
                }
            }
        }
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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
