/*
 * Maps a set of SQL Server tables to LINQ to SQL entity classes. The DataContext exposes one
 * queryable Table for each entity type, and each entity class carries its column and key metadata
 * in attributes that the shared AttributeMappingSource reads. The entities raise PropertyChanging
 * before and PropertyChanged after each real change of value, which is how a context that tracks
 * them learns what to write on SubmitChanges. The two notification entities own EntitySets of
 * NotificationStateMode rows, and the attach and detach callbacks on those sets set or clear the
 * back-reference on the child, so adding to or removing from a set keeps both ends of the
 * relationship aligned.
 */
using System;
using System.Data;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.ComponentModel;
using com.syvoto.web.wrokflows.Properties;
using System.Linq.Expressions;

namespace com.syvoto.web.wrokflows
{
    /// <summary>
    /// LINQ to SQL uses this database name when the connection itself does not name a database.
    /// </summary>
    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name = "crux")]
    public class BusinessObjectsDataContext : System.Data.Linq.DataContext
    {
        
        /// <summary>
        /// One static AttributeMappingSource is shared by every constructor that is not given its
        /// own source. The model built from the entity attributes can then be reused across
        /// contexts instead of being rebuilt for each new context.
        /// </summary>
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
        
        /// <summary>
        /// Takes the connection string from the application settings. No connection is opened here;
        /// LINQ to SQL opens one only when a query or SubmitChanges needs it.
        /// </summary>
        public BusinessObjectsDataContext() :
                base(global::com.syvoto.web.wrokflows.Properties.Settings.Default.cruxConnectionString2, mappingSource)
        {
        }
        
        /// <summary>
        /// The string is not handed to the base class as a connection string. It goes through
        /// DatabaseConnectionFactory.CreateConnection first, unlike the two-argument string
        /// overload below, which passes the string straight to DataContext.
        /// </summary>
        public BusinessObjectsDataContext(string connection) :
                base(global::com.syvoto.configuration.DatabaseConnectionFactory.CreateConnection(connection), mappingSource)
        {
        }
        
        /// <summary>
        /// Uses a connection the caller already has, together with the shared mapping source, so
        /// the entities map the same way as with the settings-based constructor.
        /// </summary>
        public BusinessObjectsDataContext(System.Data.IDbConnection connection) :
                base(connection, mappingSource)
        {
        }
        
        /// <summary>
        /// The overloads that take a MappingSource bypass the shared attribute source, for example
        /// to map from XML instead. The entity attributes then matter only if the given source
        /// reads them.
        /// </summary>
        public BusinessObjectsDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
                base(connection, mappingSource)
        {
        }
        
        public BusinessObjectsDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
                base(connection, mappingSource)
        {
        }
        /// <summary>
        /// Each table property calls GetTable for its entity type. Queries built on the table
        /// become SQL against the table named in that entity's TableAttribute. InsertOnSubmit and
        /// DeleteOnSubmit on the table take effect only when SubmitChanges runs.
        /// </summary>
        public System.Data.Linq.Table<WorkflowInstance> WorkflowInstances
        {
            get
            {
                return this.GetTable<WorkflowInstance>();
            }
        }

        /// <summary>
        /// Audit rows are inserted through this table like any other entity. No association is
        /// mapped between them and WorkflowInstances, so the context does not link the two.
        /// </summary>
        public System.Data.Linq.Table<WorkflowInstanceAuditTrail> WorkflowInstanceAuditTrails
        {
            get
            {
                return this.GetTable<WorkflowInstanceAuditTrail>();
            }
        }

        public System.Data.Linq.Table<NotificationMode> NotificationModes
        {
            get
            {
                return this.GetTable<NotificationMode>();
            }
        }

        public System.Data.Linq.Table<NotificationState> NotificationStates
        {
            get
            {
                return this.GetTable<NotificationState>();
            }
        }

        /// <summary>
        /// This table holds the child rows of both NotificationModes and NotificationStates.
        /// Reading either parent's NotificationStateModes set queries this table by the matching
        /// key.
        /// </summary>
        public System.Data.Linq.Table<NotificationStateMode> NotificationStateModes
        {
            get
            {
                return this.GetTable<NotificationStateMode>();
            }
        }

        public System.Data.Linq.Table<NotificationInstance> NotificationInstances
        {
            get
            {
                return this.GetTable<NotificationInstance>();
            }
        }
    }

    #region Entites
    /// <summary>
    /// Stores one row of dbo.WorkflowInstances: workflow, state, activity and action names, plus
    /// who changed the row and when. These are plain string columns with no association to other
    /// mapped tables, so nothing here checks that a name matches an Activity or Action definition.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.WorkflowInstances")]
    public class WorkflowInstance : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single shared args object with an empty property name serves every PropertyChanging
        /// raise, which avoids an allocation per change. By convention an empty name means the
        /// whole object is about to change, so listeners cannot tell which property it is.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _WorkflowInstanceId;
        
        private string _WorkflowName;
        
        private string _Comments;
        
        private string _StateName;
        
        private string _ActivityName;
        
        private string _ActionName;
        
        private string _LastModifiedBy;
        
        private System.DateTime _LastModifiedOn;
        
        private string _Attributes;

        private string _WorkflowType;

        
        /// <summary>
        /// The fields start at CLR defaults: the strings are null and LastModifiedOn is
        /// DateTime.MinValue. The NOT NULL columns must therefore be assigned before an insert.
        /// </summary>
        public WorkflowInstance()
        {
        }

        /// <summary>
        /// IsDbGenerated with AutoSync.OnInsert means SQL Server assigns the identity on insert and
        /// SubmitChanges copies it back into this property. A value set before the insert is not
        /// sent, and the property reads 0 until then.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkflowInstanceId", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int WorkflowInstanceId
        {
            get
            {
                return this._WorkflowInstanceId;
            }
            set
            {
                // Setting the same value again raises no events and marks nothing as changed. The
                // order matters: PropertyChanging must come before the write because the tracker
                // copies the original values at that point, and a write made without it would go
                // unnoticed.
                if ((this._WorkflowInstanceId != value))
                {
                    this.SendPropertyChanging();
                    this._WorkflowInstanceId = value;
                    this.SendPropertyChanged("WorkflowInstanceId");
                }
            }
        }

        /// <summary>
        /// CanBeNull = false matches the NOT NULL column. Leaving this null makes the insert fail
        /// at the database, and a value longer than 500 characters is rejected by the NVarChar(500)
        /// column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkflowName", DbType = "NVarChar(500) NOT NULL", CanBeNull = false)]
        public string WorkflowName
        {
            get
            {
                return this._WorkflowName;
            }
            set
            {
                // String != compares the characters ordinally, so a change in characters or in
                // case triggers the notifications. A change from null to "" also counts as a
                // change.
                if ((this._WorkflowName != value))
                {
                    this.SendPropertyChanging();
                    this._WorkflowName = value;
                    this.SendPropertyChanged("WorkflowName");
                }
            }
        }
        
        /// <summary>
        /// Comments is one of three nullable text columns here, together with Attributes and
        /// WorkflowType. A null value is stored as SQL NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Comments", DbType = "NVarChar(500)")]
        public string Comments
        {
            get
            {
                return this._Comments;
            }
            set
            {
                if ((this._Comments != value))
                {
                    this.SendPropertyChanging();
                    this._Comments = value;
                    this.SendPropertyChanged("Comments");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_StateName", DbType = "NVarChar(500) NOT NULL", CanBeNull = false)]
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
                    this.SendPropertyChanging();
                    this._StateName = value;
                    this.SendPropertyChanged("StateName");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ActivityName", DbType = "NVarChar(500) NOT NULL", CanBeNull = false)]
        public string ActivityName
        {
            get
            {
                return this._ActivityName;
            }
            set
            {
                if ((this._ActivityName != value))
                {
                    this.SendPropertyChanging();
                    this._ActivityName = value;
                    this.SendPropertyChanged("ActivityName");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ActionName", DbType = "NVarChar(500) NOT NULL", CanBeNull = false)]
        public string ActionName
        {
            get
            {
                return this._ActionName;
            }
            set
            {
                if ((this._ActionName != value))
                {
                    this.SendPropertyChanging();
                    this._ActionName = value;
                    this.SendPropertyChanged("ActionName");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastModifiedBy", DbType = "NVarChar(500) NOT NULL", CanBeNull = false)]
        public string LastModifiedBy
        {
            get
            {
                return this._LastModifiedBy;
            }
            set
            {
                if ((this._LastModifiedBy != value))
                {
                    this.SendPropertyChanging();
                    this._LastModifiedBy = value;
                    this.SendPropertyChanged("LastModifiedBy");
                }
            }
        }
        
        /// <summary>
        /// An unset value is DateTime.MinValue, which is earlier than the earliest value a SQL
        /// Server datetime column accepts. An instance inserted without setting this property
        /// therefore fails with an out-of-range error.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastModifiedOn", DbType = "DateTime NOT NULL")]
        public System.DateTime LastModifiedOn
        {
            get
            {
                return this._LastModifiedOn;
            }
            set
            {
                // DateTime != compares ticks only, not Kind. Assigning the same instant with a
                // different Kind raises no change.
                if ((this._LastModifiedOn != value))
                {
                    this.SendPropertyChanging();
                    this._LastModifiedOn = value;
                    this.SendPropertyChanged("LastModifiedOn");
                }
            }
        }
        
        /// <summary>
        /// Unlike most of the text columns, this one is non-Unicode VarChar(5000). Characters
        /// outside the column's code page may be replaced when the value is saved.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Attributes", DbType = "VarChar(5000)")]
        public string Attributes
        {
            get
            {
                return this._Attributes;
            }
            set
            {
                if ((this._Attributes != value))
                {
                    this.SendPropertyChanging();
                    this._Attributes = value;
                    this.SendPropertyChanged("Attributes");
                }
            }
        }

        /// <summary>
        /// Also non-Unicode and nullable. It is not part of any key, so several instances can share
        /// one type or have none.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkflowType", DbType = "VarChar(500)")]
        public string WorkflowType
        {
            get
            {
                return this._WorkflowType;
            }
            set
            {
                if ((this._WorkflowType != value))
                {
                    this.SendPropertyChanging();
                    this._WorkflowType = value;
                    this.SendPropertyChanged("WorkflowType");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raises the event only when there are subscribers. With no context or listener attached,
        /// changes are simply not reported to anyone.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Unlike the changing event, this one names the property and creates new args on every
        /// raise.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Carries the same column set as WorkflowInstance plus its own identity key, so several rows
    /// can share one WorkflowInstanceId.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.WorkflowInstanceAuditTrails")]
    public class WorkflowInstanceAuditTrail : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _WorkflowInstanceAuditTrailID;

        private int _WorkflowInstanceId;

        private string _WorkflowName;

        private string _Comments;

        private string _StateName;

        private string _ActivityName;

        private string _ActionName;

        private string _LastModifiedBy;

        private System.DateTime _LastModifiedOn;

        private string _Attributes;

        private string _WorkflowType;


        public WorkflowInstanceAuditTrail()
        {
        }

        /// <summary>
        /// This identity, not WorkflowInstanceId, is the primary key, and it is the value
        /// SubmitChanges reads back after an insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkflowInstanceAuditTrailID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int WorkflowInstanceAuditTrailID
        {
            get
            {
                return this._WorkflowInstanceAuditTrailID;
            }
            set
            {
                if ((this._WorkflowInstanceAuditTrailID != value))
                {
                    this.SendPropertyChanging();
                    this._WorkflowInstanceAuditTrailID = value;
                    this.SendPropertyChanged("WorkflowInstanceAuditTrailID");
                }
            }
        }

        /// <summary>
        /// A plain Int NOT NULL that is not generated, so the caller must set it. With no
        /// association mapped, nothing in this mapping checks the value against
        /// dbo.WorkflowInstances.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkflowInstanceId", DbType = "Int NOT NULL")]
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
                    this.SendPropertyChanging();
                    this._WorkflowInstanceId = value;
                    this.SendPropertyChanged("WorkflowInstanceId");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkflowName", DbType = "NVarChar(500) NOT NULL", CanBeNull = false)]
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
                    this.SendPropertyChanging();
                    this._WorkflowName = value;
                    this.SendPropertyChanged("WorkflowName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Comments", DbType = "NVarChar(500)")]
        public string Comments
        {
            get
            {
                return this._Comments;
            }
            set
            {
                if ((this._Comments != value))
                {
                    this.SendPropertyChanging();
                    this._Comments = value;
                    this.SendPropertyChanged("Comments");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_StateName", DbType = "NVarChar(500) NOT NULL", CanBeNull = false)]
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
                    this.SendPropertyChanging();
                    this._StateName = value;
                    this.SendPropertyChanged("StateName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ActivityName", DbType = "NVarChar(500) NOT NULL", CanBeNull = false)]
        public string ActivityName
        {
            get
            {
                return this._ActivityName;
            }
            set
            {
                if ((this._ActivityName != value))
                {
                    this.SendPropertyChanging();
                    this._ActivityName = value;
                    this.SendPropertyChanged("ActivityName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ActionName", DbType = "NVarChar(500) NOT NULL", CanBeNull = false)]
        public string ActionName
        {
            get
            {
                return this._ActionName;
            }
            set
            {
                if ((this._ActionName != value))
                {
                    this.SendPropertyChanging();
                    this._ActionName = value;
                    this.SendPropertyChanged("ActionName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastModifiedBy", DbType = "NVarChar(500) NOT NULL", CanBeNull = false)]
        public string LastModifiedBy
        {
            get
            {
                return this._LastModifiedBy;
            }
            set
            {
                if ((this._LastModifiedBy != value))
                {
                    this.SendPropertyChanging();
                    this._LastModifiedBy = value;
                    this.SendPropertyChanged("LastModifiedBy");
                }
            }
        }

        /// <summary>
        /// As in WorkflowInstance, an unset value is DateTime.MinValue, which does not fit the
        /// datetime column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastModifiedOn", DbType = "DateTime NOT NULL")]
        public System.DateTime LastModifiedOn
        {
            get
            {
                return this._LastModifiedOn;
            }
            set
            {
                if ((this._LastModifiedOn != value))
                {
                    this.SendPropertyChanging();
                    this._LastModifiedOn = value;
                    this.SendPropertyChanged("LastModifiedOn");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Attributes", DbType = "VarChar(5000)")]
        public string Attributes
        {
            get
            {
                return this._Attributes;
            }
            set
            {
                if ((this._Attributes != value))
                {
                    this.SendPropertyChanging();
                    this._Attributes = value;
                    this.SendPropertyChanged("Attributes");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkflowType", DbType = "VarChar(500)")]
        public string WorkflowType
        {
            get
            {
                return this._WorkflowType;
            }
            set
            {
                if ((this._WorkflowType != value))
                {
                    this.SendPropertyChanging();
                    this._WorkflowType = value;
                    this.SendPropertyChanged("WorkflowType");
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
    #endregion

    /// <summary>
    /// Maps dbo.NotificationMode: a named mode with an optional interval. It is also the parent
    /// side of a one-to-many link to NotificationStateMode rows, joined on NotificationModeId.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.NotificationMode")]
    public class NotificationMode : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        /// <summary>
        /// The keys here are long values over BigInt columns, unlike the int keys of the workflow
        /// tables.
        /// </summary>
        private long _NotificationModeId;
        private string _ModeName;
        private System.Nullable<System.TimeSpan> _NotificationInterval;
        private EntitySet<NotificationStateMode> _NotificationStateModes;

        public NotificationMode()
        {
            // The EntitySet is built with attach and detach callbacks, so Add and Remove on it
            // also set or clear the child's NotificationMode reference. The generic Action here is
            // the framework delegate, not the workflow Action class in this namespace, because
            // name lookup matches on the number of type arguments.
            _NotificationStateModes = new EntitySet<NotificationStateMode>(new Action<NotificationStateMode>(attach_NotificationStateModes), new Action<NotificationStateMode>(detach_NotificationStateModes));
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_NotificationModeId", AutoSync = AutoSync.OnInsert, DbType = "BigInt NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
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
                    this.SendPropertyChanging();
                    this._NotificationModeId = value;
                    this.SendPropertyChanged("NotificationModeId");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ModeName", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ModeName
        {
            get
            {
                return this._ModeName;
            }
            set
            {
                if ((this._ModeName != value))
                {
                    this.SendPropertyChanging();
                    this._ModeName = value;
                    this.SendPropertyChanged("ModeName");
                }
            }
        }

        /// <summary>
        /// The nullable TimeSpan maps to the SQL time type, which holds values from 00:00:00 up to
        /// just under 24 hours. An interval of one day or more, such as TimeSpan.FromHours(25),
        /// cannot be stored. Null is stored as NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_NotificationInterval", DbType = "Time")]
        public System.Nullable<System.TimeSpan> NotificationInterval
        {
            get
            {
                return this._NotificationInterval;
            }
            set
            {
                // Lifted != on Nullable: null to null counts as equal and raises nothing, while
                // null to a value or a value back to null counts as a change.
                if ((this._NotificationInterval != value))
                {
                    this.SendPropertyChanging();
                    this._NotificationInterval = value;
                    this.SendPropertyChanged("NotificationInterval");
                }
            }
        }
        
        /// <summary>
        /// ThisKey and OtherKey join this row's NotificationModeId to the child's
        /// NotificationModeId column. When the entity is attached to a context, the set is loaded
        /// on first access.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="NotificationMode_NotificationStateMode", Storage="_NotificationStateModes", ThisKey="NotificationModeId", OtherKey="NotificationModeId")]
        public EntitySet<NotificationStateMode> NotificationStateModes
        {
            get
            {
                return this._NotificationStateModes;
            }
            set
            {
                // Assign replaces the contents of the existing set instead of replacing the field.
                // The attach and detach callbacks wired in the constructor therefore still run for
                // the new members.
                this._NotificationStateModes.Assign(value);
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

        /// <summary>
        /// The EntitySet calls this when a child is added. Raising PropertyChanging first tells the
        /// tracker that this parent is changing, and then the child's reference is pointed back
        /// here so both ends agree.
        /// </summary>
        private void attach_NotificationStateModes(NotificationStateMode entity)
        {
            this.SendPropertyChanging();
            entity.NotificationMode = this;
        }

        /// <summary>
        /// The EntitySet calls this when a child leaves the set. Clearing the child's reference
        /// stops it from still pointing at this mode.
        /// </summary>
        private void detach_NotificationStateModes(NotificationStateMode entity)
        {
            this.SendPropertyChanging();
            entity.NotificationMode = null;
        }
    }

    /// <summary>
    /// Maps dbo.NotificationState, which pairs a state name with a workflow name. It is the second
    /// parent of NotificationStateMode rows, which carry both a NotificationStateId and a
    /// NotificationModeId.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.NotificationState")]
    public class NotificationState : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        private long _NotificationStateId;
        private string _StateName;
        private string _WorkflowName;
        private EntitySet<NotificationStateMode> _NotificationStateModes;

        public NotificationState()
        {
            _NotificationStateModes = new EntitySet<NotificationStateMode>(new Action<NotificationStateMode>(attach_NotificationStateModes), new Action<NotificationStateMode>(detach_NotificationStateModes));
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_NotificationStateId", AutoSync = AutoSync.OnInsert, DbType = "BigInt NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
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
                    this.SendPropertyChanging();
                    this._NotificationStateId = value;
                    this.SendPropertyChanged("NotificationStateId");
                }
            }
        }

        /// <summary>
        /// State and workflow names stored here are limited to 50 non-Unicode characters, a tighter
        /// range than the NVarChar(500) columns of WorkflowInstance.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_StateName", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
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
                    this.SendPropertyChanging();
                    this._StateName = value;
                    this.SendPropertyChanged("StateName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkflowName", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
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
                    this.SendPropertyChanging();
                    this._WorkflowName = value;
                    this.SendPropertyChanged("WorkflowName");
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as NotificationMode but joins on NotificationStateId. The
        /// callbacks below set the child's NotificationState rather than its NotificationMode.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "NotificationState_NotificationStateMode", Storage = "_NotificationStateModes", ThisKey = "NotificationStateId", OtherKey = "NotificationStateId")]
        public EntitySet<NotificationStateMode> NotificationStateModes
        {
            get
            {
                return this._NotificationStateModes;
            }
            set
            {
                this._NotificationStateModes.Assign(value);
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

        private void attach_NotificationStateModes(NotificationStateMode entity)
        {
            this.SendPropertyChanging();
            entity.NotificationState = this;
        }

        /// <summary>
        /// Clears the child's state reference when the child leaves the set, mirroring the attach
        /// callback above.
        /// </summary>
        private void detach_NotificationStateModes(NotificationStateMode entity)
        {
            this.SendPropertyChanging();
            entity.NotificationState = null;
        }
    }
}
