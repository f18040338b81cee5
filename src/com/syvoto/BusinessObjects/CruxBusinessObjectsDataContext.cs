/*
 * Maps the Crux database's tables to classes for LINQ to SQL. CruxBusinessObjectsDataContext hands
 * out one Table<T> per mapped class, and each class's attributes name its table, columns, key and
 * associations. Every column setter compares first. Only on a real change does it raise
 * PropertyChanging before writing the field and PropertyChanged after, which is how the context's
 * change tracker learns what to write at SubmitChanges. Four associations keep both ends in step
 * through EntitySet attach and detach callbacks, while User.Company, Company.CompanyType and
 * Location.Company are one-way. An id column behind an association refuses a different value once
 * that association is loaded, and the other id columns are bare ints.
 */
#pragma warning disable 1591

namespace com.syvoto.BusinessObjects
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using com.syvoto.configuration;

	/// <summary>
	/// This only names the database for the mapping. Where queries go is decided by the connection
	/// the constructor receives.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Crux")]
	public class CruxBusinessObjectsDataContext : System.Data.Linq.DataContext
	{
		/// <summary>
		/// The field is static, so every context instance shares one AttributeMappingSource, and
		/// the attribute mapping of these classes is built once rather than per context.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// The connection comes from ADO.NET's provider factories (DatabaseConnectionFactory).
		/// </summary>
		public CruxBusinessObjectsDataContext(string connection) :
				base(DatabaseConnectionFactory.CreateConnection(connection), mappingSource)
		{
		}

		/// <summary>
		/// Each table property calls GetTable&lt;T&gt;, which returns this context's table for that
		/// class. Queries written against it run as SQL when enumerated. Rows queued on it with
		/// InsertOnSubmit or DeleteOnSubmit are written at this context's SubmitChanges.
		/// </summary>
		public System.Data.Linq.Table<User> Users
		{
			get
			{
				return this.GetTable<User>();
			}
		}

		/// <summary>
		/// Rows of this table are the targets of User.Company, Department.Company and
		/// Location.Company.
		/// </summary>
		public System.Data.Linq.Table<Company> Companies
		{
			get
			{
				return this.GetTable<Company>();
			}
		}

		/// <summary>
		/// This table is the target of Company.CompanyType. No class here points back from a type
		/// to its companies.
		/// </summary>
		public System.Data.Linq.Table<CompanyType> CompanyTypes
		{
			get
			{
				return this.GetTable<CompanyType>();
			}
		}

		/// <summary>
		/// A role read from here reaches its link rows through its RolePrivilages and
		/// RolesByCompanyTypes sets.
		/// </summary>
		public System.Data.Linq.Table<Role> Roles
		{
			get
			{
				return this.GetTable<Role>();
			}
		}

		/// <summary>
		/// Privilage rows have no association. RolePrivilage refers to them only by PrivilageID, so
		/// pairing the two needs an explicit join in the query.
		/// </summary>
		public System.Data.Linq.Table<Privilage> Privilages
		{
			get
			{
				return this.GetTable<Privilage>();
			}
		}

		/// <summary>
		/// Adding one of these rows to a Role's RolePrivilages set sets the row's Role and RoleID
		/// through the attach callback.
		/// </summary>
		public System.Data.Linq.Table<RolePrivilage> RolePrivilages
		{
			get
			{
				return this.GetTable<RolePrivilage>();
			}
		}

		/// <summary>
		/// These rows link a role by association and a company type by a bare CompanyTypeID.
		/// </summary>
		public System.Data.Linq.Table<RolesByCompanyType> RolesByCompanyTypes
		{
			get
			{
				return this.GetTable<RolesByCompanyType>();
			}
		}

		/// <summary>
		/// UserRole rows carry UserID and RoleID as bare ints. Nothing in the mapping ties them to
		/// User or Role, so a user's roles are found only by querying this table.
		/// </summary>
		public System.Data.Linq.Table<UserRole> UserRoles
		{
			get
			{
				return this.GetTable<UserRole>();
			}
		}

		/// <summary>
		/// This is the one link table reachable from both ends: User.UserCompanies and
		/// UserCompany.User.
		/// </summary>
		public System.Data.Linq.Table<UserCompany> UserCompanies
		{
			get
			{
				return this.GetTable<UserCompany>();
			}
		}

		/// <summary>
		/// UserDepartment, like UserRole, links only by bare ids.
		/// </summary>
		public System.Data.Linq.Table<UserDepartment> UserDepartments
		{
			get
			{
				return this.GetTable<UserDepartment>();
			}
		}

		/// <summary>
		/// Departments are also reached through Company.Departments. While a context tracks a row,
		/// it returns the same Department instance for the same key either way.
		/// </summary>
		public System.Data.Linq.Table<Department> Departments
		{
			get
			{
				return this.GetTable<Department>();
			}
		}

		/// <summary>
		/// A location points to its company one-way, and a company has no Locations set.
		/// </summary>
		public System.Data.Linq.Table<Location> Locations
		{
			get
			{
				return this.GetTable<Location>();
			}
		}

		/// <summary>
		/// SubLocation.LocationID is a bare int, so a sub-location's location is found only by
		/// querying Locations with that id.
		/// </summary>
		public System.Data.Linq.Table<SubLocation> SubLocations
		{
			get
			{
				return this.GetTable<SubLocation>();
			}
		}

		/// <summary>
		/// Each row pairs a CompanyID with a UserID, with no association to either table.
		/// </summary>
		public System.Data.Linq.Table<CompanyRepresentative> CompanyRepresentatives
		{
			get
			{
				return this.GetTable<CompanyRepresentative>();
			}
		}

		/// <summary>
		/// Each row pairs a LocationID with a UserID, with no association to either table.
		/// </summary>
		public System.Data.Linq.Table<LocationRepresentative> LocationRepresentatives
		{
			get
			{
				return this.GetTable<LocationRepresentative>();
			}
		}

		/// <summary>
		/// Users refer to these rows by User.SecurityQuestionID, a nullable bare int.
		/// </summary>
		public System.Data.Linq.Table<SecurityQuestion> SecurityQuestions
		{
			get
			{
				return this.GetTable<SecurityQuestion>();
			}
		}

		/// <summary>
		/// Each row holds a UserID, a password string and the time it changed, with no association
		/// to Users.
		/// </summary>
		public System.Data.Linq.Table<ChangedPassword> ChangedPasswords
		{
			get
			{
				return this.GetTable<ChangedPassword>();
			}
		}
	}

	/// <summary>
	/// Each instance stands for one dbo.Users row. While a context tracks it, that context returns
	/// this same instance for the same UserID, so edits through any reference are one edit.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Users")]
	public class User : INotifyPropertyChanging, INotifyPropertyChanged
	{

		/// <summary>
		/// One shared args object with an empty property name serves every PropertyChanging event
		/// of this class. The tracker only needs to know that the object is about to change, not
		/// which property, to keep the values it had before.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _UserID;

		private string _UserName;

		private string _Password;

		private string _FirstName;

		private string _MiddleName;

		private string _LastName;

		private string _UserComments;

		private int _CompanyID;

		private bool _IsResetPasswordNeeded;

		/// <summary>
		/// This field is not nullable, so a new User needs it set before insert. DateTime's
		/// default, year 1, lies below the range of the SQL Server DateTime column.
		/// </summary>
		private System.DateTime _PasswordChangedOn;

		/// <summary>
		/// The value stays null until a login time is stored.
		/// </summary>
		private System.Nullable<System.DateTime> _LastLoginTime;

		/// <summary>
		/// The value may be null for a user without a question, and no association ties it to
		/// SecurityQuestion.
		/// </summary>
		private System.Nullable<int> _SecurityQuestionID;

		private string _SecurityAnswer;

		/// <summary>
		/// Holds the company once it is loaded or assigned. Its HasLoadedOrAssignedValue is what
		/// the CompanyID setter checks.
		/// </summary>
		private EntityRef<Company> _Company;

		/// <summary>
		/// The user's UserCompany rows. The callbacks given at construction make adding or removing
		/// a row also set or clear that row's User.
		/// </summary>
		private EntitySet<UserCompany> _UserCompanies;

		public User()
		{
			this._Company = default(EntityRef<Company>);
			// The callbacks run on each Add and Remove, including those made by Assign in the
			// UserCompanies setter.
			this._UserCompanies = new EntitySet<UserCompany>(new Action<UserCompany>(this.attach_UserCompanies), new Action<UserCompany>(this.detach_UserCompanies));
		}

		/// <summary>
		/// IsDbGenerated with AutoSync.OnInsert means the IDENTITY column supplies the key, and
		/// after the insert at SubmitChanges the context writes it into _UserID. Until then a new
		/// User has UserID 0. Storage names the field, so loading a row writes the field directly
		/// and raises no change events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				// Assigning a property its current value returns here without events, so the row
				// is not marked changed.
				if ((this._UserID != value))
				{
					// PropertyChanging comes before the write so that the tracker can copy the
					// current values first. In the reverse order it would keep the new value as
					// the old one.
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
				}
			}
		}

		/// <summary>
		/// The column is NVarChar(100) NOT NULL with CanBeNull=false, so a null or a name over 100
		/// characters is refused when the row is written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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
					this.SendPropertyChanging();
					this._UserName = value;
					this.SendPropertyChanged("UserName");
				}
			}
		}

		/// <summary>
		/// The column is NOT NULL, so a new User needs a password before insert. ClassConverter
		/// does not touch this property in either direction.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Password", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string Password
		{
			get
			{
				return this._Password;
			}
			set
			{
				if ((this._Password != value))
				{
					this.SendPropertyChanging();
					this._Password = value;
					this.SendPropertyChanged("Password");
				}
			}
		}

		/// <summary>
		/// The first, middle and last names are nullable NVarChar(100) columns, and a null is
		/// stored as NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FirstName", DbType="NVarChar(100)")]
		public string FirstName
		{
			get
			{
				return this._FirstName;
			}
			set
			{
				if ((this._FirstName != value))
				{
					this.SendPropertyChanging();
					this._FirstName = value;
					this.SendPropertyChanged("FirstName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MiddleName", DbType="NVarChar(100)")]
		public string MiddleName
		{
			get
			{
				return this._MiddleName;
			}
			set
			{
				if ((this._MiddleName != value))
				{
					this.SendPropertyChanging();
					this._MiddleName = value;
					this.SendPropertyChanged("MiddleName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastName", DbType="NVarChar(100)")]
		public string LastName
		{
			get
			{
				return this._LastName;
			}
			set
			{
				if ((this._LastName != value))
				{
					this.SendPropertyChanging();
					this._LastName = value;
					this.SendPropertyChanged("LastName");
				}
			}
		}

		/// <summary>
		/// Holds up to 500 characters and may be null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserComments", DbType="NVarChar(500)")]
		public string UserComments
		{
			get
			{
				return this._UserComments;
			}
			set
			{
				if ((this._UserComments != value))
				{
					this.SendPropertyChanging();
					this._UserComments = value;
					this.SendPropertyChanged("UserComments");
				}
			}
		}

		/// <summary>
		/// Backs the Company association as its ThisKey. The column is NOT NULL, so a new user
		/// whose company is never set is written with 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyID", DbType="Int NOT NULL")]
		public int CompanyID
		{
			get
			{
				return this._CompanyID;
			}
			set
			{
				if ((this._CompanyID != value))
				{
					// Once Company has been loaded or assigned, changing the id alone would leave
					// the reference on the old company, so a different value throws here; setting
					// Company changes both. Example: CompanyID 3 with Company read, set to 5,
					// throws. Set to 3, it returns earlier at the equality test.
					if (this._Company.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CompanyID = value;
					this.SendPropertyChanged("CompanyID");
				}
			}
		}

		/// <summary>
		/// The column is Bit NOT NULL, and a new User has false unless it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsResetPasswordNeeded", DbType="Bit NOT NULL")]
		public bool IsResetPasswordNeeded
		{
			get
			{
				return this._IsResetPasswordNeeded;
			}
			set
			{
				if ((this._IsResetPasswordNeeded != value))
				{
					this.SendPropertyChanging();
					this._IsResetPasswordNeeded = value;
					this.SendPropertyChanged("IsResetPasswordNeeded");
				}
			}
		}

		/// <summary>
		/// UpdateCheck.Never leaves this column out of the optimistic concurrency test. A change to
		/// it by someone else since the row was read does not cause a ChangeConflictException at
		/// SubmitChanges, while the other columns keep the default check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PasswordChangedOn", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime PasswordChangedOn
		{
			get
			{
				return this._PasswordChangedOn;
			}
			set
			{
				if ((this._PasswordChangedOn != value))
				{
					this.SendPropertyChanging();
					this._PasswordChangedOn = value;
					this.SendPropertyChanged("PasswordChangedOn");
				}
			}
		}

		/// <summary>
		/// This column is also outside the concurrency test, so another writer's change to
		/// LastLoginTime since the row was read does not by itself cause a conflict.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastLoginTime", DbType="DateTime", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<System.DateTime> LastLoginTime
		{
			get
			{
				return this._LastLoginTime;
			}
			set
			{
				// The comparison is lifted over Nullable. Null against null counts as equal and
				// returns early, while null against a time counts as a change.
				if ((this._LastLoginTime != value))
				{
					this.SendPropertyChanging();
					this._LastLoginTime = value;
					this.SendPropertyChanged("LastLoginTime");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SecurityQuestionID", DbType="Int")]
		public System.Nullable<int> SecurityQuestionID
		{
			get
			{
				return this._SecurityQuestionID;
			}
			set
			{
				if ((this._SecurityQuestionID != value))
				{
					this.SendPropertyChanging();
					this._SecurityQuestionID = value;
					this.SendPropertyChanged("SecurityQuestionID");
				}
			}
		}

		/// <summary>
		/// Stored as given, up to 100 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SecurityAnswer", DbType="NVarChar(100)")]
		public string SecurityAnswer
		{
			get
			{
				return this._SecurityAnswer;
			}
			set
			{
				if ((this._SecurityAnswer != value))
				{
					this.SendPropertyChanging();
					this._SecurityAnswer = value;
					this.SendPropertyChanged("SecurityAnswer");
				}
			}
		}

		/// <summary>
		/// This association is one-way: Company has no Users set, so the setter only stores the
		/// reference and copies its key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Company_User", Storage="_Company", ThisKey="CompanyID", OtherKey="CompanyID", IsForeignKey=true)]
		public Company Company
		{
			get
			{
				return this._Company.Entity;
			}
			set
			{
				// The second test lets the first assignment run even when it equals the empty
				// current value, which marks the reference as assigned. Example: a new User with
				// CompanyID 4 whose Company was never read, given Company = null, runs the body
				// and sets _CompanyID to 0.
				if (((this._Company.Entity != value)
							|| (this._Company.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Company.Entity = value;
					// This writes the field, not the CompanyID property, so the CompanyID guard is
					// bypassed and only a Company PropertyChanged is raised. For a company not yet
					// inserted, the key read here is 0.
					this._CompanyID = ((value != null) ? value.CompanyID : default(int));
					this.SendPropertyChanged("Company");
				}
			}
		}

		/// <summary>
		/// Assigning a collection calls Assign. It replaces the set's contents, runs detach on each
		/// row taken out and runs attach on each row put in.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_UserCompany", Storage="_UserCompanies", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<UserCompany> UserCompanies
		{
			get
			{
				return this._UserCompanies;
			}
			set
			{
				this._UserCompanies.Assign(value);
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The method is virtual so a subclass can add to the notification. Without a subscriber,
		/// such as a User no context tracks, it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Unlike PropertyChanging, each call makes a new args object that carries the property
		/// name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Runs when a UserCompany is added to UserCompanies. The user is flagged as changing, then
		/// the row's User setter points the row at this user and copies its UserID.
		/// </summary>
		private void attach_UserCompanies(UserCompany entity)
		{
			this.SendPropertyChanging();
			entity.User = this;
		}

		/// <summary>
		/// Runs on removal and clears the row's User, which also sets the row's UserID to 0.
		/// </summary>
		private void detach_UserCompanies(UserCompany entity)
		{
			this.SendPropertyChanging();
			entity.User = null;
		}
	}

	/// <summary>
	/// The parent end of the two-way Company–Department association, and the child end of a one-way
	/// reference to CompanyType.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Companies")]
	public class Company : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _CompanyID;

		private string _CompanyName;

		private int _CompanyTypeID;

		private string _CompanyBillingAddress;

		private string _CompanyMailingAddress;

		private string _CompanyComments;

		/// <summary>
		/// Holds the company type once it is loaded or assigned. The CompanyTypeID setter checks
		/// it.
		/// </summary>
		private EntityRef<CompanyType> _CompanyType;

		/// <summary>
		/// The company's departments, kept in step with each Department.Company by the callbacks
		/// below.
		/// </summary>
		private EntitySet<Department> _Departments;

		public Company()
		{
			this._CompanyType = default(EntityRef<CompanyType>);
			this._Departments = new EntitySet<Department>(new Action<Department>(this.attach_Departments), new Action<Department>(this.detach_Departments));
		}

		/// <summary>
		/// The key comes from IDENTITY at insert. Departments added to Departments before then get
		/// CompanyID 0 from Department.Company's setter, and the context fills in the real key when
		/// it inserts them together.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int CompanyID
		{
			get
			{
				return this._CompanyID;
			}
			set
			{
				if ((this._CompanyID != value))
				{
					this.SendPropertyChanging();
					this._CompanyID = value;
					this.SendPropertyChanged("CompanyID");
				}
			}
		}

		/// <summary>
		/// The column is NOT NULL, up to 100 characters. ClassConverter copies it into the user,
		/// department and location DTOs.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string CompanyName
		{
			get
			{
				return this._CompanyName;
			}
			set
			{
				if ((this._CompanyName != value))
				{
					this.SendPropertyChanging();
					this._CompanyName = value;
					this.SendPropertyChanged("CompanyName");
				}
			}
		}

		/// <summary>
		/// A NOT NULL int that backs the CompanyType reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyTypeID", DbType="Int NOT NULL")]
		public int CompanyTypeID
		{
			get
			{
				return this._CompanyTypeID;
			}
			set
			{
				if ((this._CompanyTypeID != value))
				{
					// This is the same guard as User.CompanyID. After CompanyType was read or
					// assigned, a different type id throws, so the type is then changed through
					// CompanyType.
					if (this._CompanyType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CompanyTypeID = value;
					this.SendPropertyChanged("CompanyTypeID");
				}
			}
		}

		/// <summary>
		/// The billing and mailing addresses are separate nullable columns of up to 500 characters
		/// each.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyBillingAddress", DbType="NVarChar(500)")]
		public string CompanyBillingAddress
		{
			get
			{
				return this._CompanyBillingAddress;
			}
			set
			{
				if ((this._CompanyBillingAddress != value))
				{
					this.SendPropertyChanging();
					this._CompanyBillingAddress = value;
					this.SendPropertyChanged("CompanyBillingAddress");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyMailingAddress", DbType="NVarChar(500)")]
		public string CompanyMailingAddress
		{
			get
			{
				return this._CompanyMailingAddress;
			}
			set
			{
				if ((this._CompanyMailingAddress != value))
				{
					this.SendPropertyChanging();
					this._CompanyMailingAddress = value;
					this.SendPropertyChanged("CompanyMailingAddress");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyComments", DbType="NVarChar(500)")]
		public string CompanyComments
		{
			get
			{
				return this._CompanyComments;
			}
			set
			{
				if ((this._CompanyComments != value))
				{
					this.SendPropertyChanging();
					this._CompanyComments = value;
					this.SendPropertyChanged("CompanyComments");
				}
			}
		}

		/// <summary>
		/// This is one-way like User.Company, because CompanyType has no Companies set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CompanyType_Company", Storage="_CompanyType", ThisKey="CompanyTypeID", OtherKey="CompanyTypeID", IsForeignKey=true)]
		public CompanyType CompanyType
		{
			get
			{
				return this._CompanyType.Entity;
			}
			set
			{
				if (((this._CompanyType.Entity != value)
							|| (this._CompanyType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._CompanyType.Entity = value;
					// Copies the type's key, and a null type gives 0.
					this._CompanyTypeID = ((value != null) ? value.CompanyTypeID : default(int));
					this.SendPropertyChanged("CompanyType");
				}
			}
		}

		/// <summary>
		/// This association is two-way. Each Department in the set has Company pointing here, and
		/// the Department side's setter adds to or removes from this set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Company_Department", Storage="_Departments", ThisKey="CompanyID", OtherKey="CompanyID")]
		public EntitySet<Department> Departments
		{
			get
			{
				return this._Departments;
			}
			set
			{
				this._Departments.Assign(value);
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
		/// Adding a department here sets its Company, and through that its CompanyID, to this
		/// company.
		/// </summary>
		private void attach_Departments(Department entity)
		{
			this.SendPropertyChanging();
			entity.Company = this;
		}

		/// <summary>
		/// Removing a department clears its Company, and its CompanyID becomes 0 until it is given
		/// another company.
		/// </summary>
		private void detach_Departments(Department entity)
		{
			this.SendPropertyChanging();
			entity.Company = null;
		}
	}

	/// <summary>
	/// A lookup row with a name and comments and no associations of its own.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CompanyTypes")]
	public class CompanyType : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _CompanyTypeID;

		private string _CompanyTypeName;

		private string _CompanyTypeComments;

		public CompanyType()
		{
		}

		/// <summary>
		/// The key comes from IDENTITY and is read back into the field at insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyTypeID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int CompanyTypeID
		{
			get
			{
				return this._CompanyTypeID;
			}
			set
			{
				if ((this._CompanyTypeID != value))
				{
					this.SendPropertyChanging();
					this._CompanyTypeID = value;
					this.SendPropertyChanged("CompanyTypeID");
				}
			}
		}

		/// <summary>
		/// The column is NOT NULL, up to 100 characters. CopyCompanyToCompanyInformation reads it
		/// through Company.CompanyType.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyTypeName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string CompanyTypeName
		{
			get
			{
				return this._CompanyTypeName;
			}
			set
			{
				if ((this._CompanyTypeName != value))
				{
					this.SendPropertyChanging();
					this._CompanyTypeName = value;
					this.SendPropertyChanged("CompanyTypeName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyTypeComments", DbType="NVarChar(500)")]
		public string CompanyTypeComments
		{
			get
			{
				return this._CompanyTypeComments;
			}
			set
			{
				if ((this._CompanyTypeComments != value))
				{
					this.SendPropertyChanging();
					this._CompanyTypeComments = value;
					this.SendPropertyChanged("CompanyTypeComments");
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

	/// <summary>
	/// The parent end of two two-way associations, one to RolePrivilage and one to
	/// RolesByCompanyType.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Roles")]
	public class Role : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _RoleID;

		private string _RoleName;

		private string _RoleDescription;

		private string _Comments;

		/// <summary>
		/// The column is Bit NOT NULL. CopyRoleToRoleInformation reads it, and
		/// CopyRoleInformationToRole leaves it as it is.
		/// </summary>
		private bool _IsSystemGenerated;

		private EntitySet<RolePrivilage> _RolePrivilages;

		private EntitySet<RolesByCompanyType> _RolesByCompanyTypes;

		public Role()
		{
			// Each set gets its own pair of callbacks, so a link row added to one set gets its
			// Role without touching the other set.
			this._RolePrivilages = new EntitySet<RolePrivilage>(new Action<RolePrivilage>(this.attach_RolePrivilages), new Action<RolePrivilage>(this.detach_RolePrivilages));
			this._RolesByCompanyTypes = new EntitySet<RolesByCompanyType>(new Action<RolesByCompanyType>(this.attach_RolesByCompanyTypes), new Action<RolesByCompanyType>(this.detach_RolesByCompanyTypes));
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int RoleID
		{
			get
			{
				return this._RoleID;
			}
			set
			{
				if ((this._RoleID != value))
				{
					this.SendPropertyChanging();
					this._RoleID = value;
					this.SendPropertyChanged("RoleID");
				}
			}
		}

		/// <summary>
		/// NOT NULL, up to 100 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string RoleName
		{
			get
			{
				return this._RoleName;
			}
			set
			{
				if ((this._RoleName != value))
				{
					this.SendPropertyChanging();
					this._RoleName = value;
					this.SendPropertyChanged("RoleName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleDescription", DbType="NVarChar(500)")]
		public string RoleDescription
		{
			get
			{
				return this._RoleDescription;
			}
			set
			{
				if ((this._RoleDescription != value))
				{
					this.SendPropertyChanging();
					this._RoleDescription = value;
					this.SendPropertyChanged("RoleDescription");
				}
			}
		}

		/// <summary>
		/// The column is named Comments, not RoleComments, and RoleInformation uses the same name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Comments", DbType="NVarChar(500)")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsSystemGenerated", DbType="Bit NOT NULL")]
		public bool IsSystemGenerated
		{
			get
			{
				return this._IsSystemGenerated;
			}
			set
			{
				if ((this._IsSystemGenerated != value))
				{
					this.SendPropertyChanging();
					this._IsSystemGenerated = value;
					this.SendPropertyChanged("IsSystemGenerated");
				}
			}
		}

		/// <summary>
		/// RoleID on this side matches RoleID on RolePrivilage. The set holds the role's privilege
		/// links, not the Privilage rows themselves.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Role_RolePrivilage", Storage="_RolePrivilages", ThisKey="RoleID", OtherKey="RoleID")]
		public EntitySet<RolePrivilage> RolePrivilages
		{
			get
			{
				return this._RolePrivilages;
			}
			set
			{
				this._RolePrivilages.Assign(value);
			}
		}

		/// <summary>
		/// Holds the RolesByCompanyType rows with this RoleID, whose CompanyTypeID is a bare int.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Role_RolesByCompanyType", Storage="_RolesByCompanyTypes", ThisKey="RoleID", OtherKey="RoleID")]
		public EntitySet<RolesByCompanyType> RolesByCompanyTypes
		{
			get
			{
				return this._RolesByCompanyTypes;
			}
			set
			{
				this._RolesByCompanyTypes.Assign(value);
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
		/// Adding a link row sets its Role to this role and its RoleID to this role's key.
		/// </summary>
		private void attach_RolePrivilages(RolePrivilage entity)
		{
			this.SendPropertyChanging();
			entity.Role = this;
		}

		/// <summary>
		/// Removal sets the link row's Role to null and its RoleID to 0.
		/// </summary>
		private void detach_RolePrivilages(RolePrivilage entity)
		{
			this.SendPropertyChanging();
			entity.Role = null;
		}

		/// <summary>
		/// These are the same two steps as for RolePrivilages, applied to the company-type link
		/// set.
		/// </summary>
		private void attach_RolesByCompanyTypes(RolesByCompanyType entity)
		{
			this.SendPropertyChanging();
			entity.Role = this;
		}

		private void detach_RolesByCompanyTypes(RolesByCompanyType entity)
		{
			this.SendPropertyChanging();
			entity.Role = null;
		}
	}

	/// <summary>
	/// The table holds an id, a name and a description, with no associations.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Privilages")]
	public class Privilage : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _PrivilageID;

		private string _PrivilageName;

		private string _PrivilageDescription;

		public Privilage()
		{
		}

		/// <summary>
		/// The key comes from IDENTITY. RolePrivilage refers to it by this number only.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrivilageID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int PrivilageID
		{
			get
			{
				return this._PrivilageID;
			}
			set
			{
				if ((this._PrivilageID != value))
				{
					this.SendPropertyChanging();
					this._PrivilageID = value;
					this.SendPropertyChanged("PrivilageID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrivilageName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string PrivilageName
		{
			get
			{
				return this._PrivilageName;
			}
			set
			{
				if ((this._PrivilageName != value))
				{
					this.SendPropertyChanging();
					this._PrivilageName = value;
					this.SendPropertyChanged("PrivilageName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrivilageDescription", DbType="NVarChar(500)")]
		public string PrivilageDescription
		{
			get
			{
				return this._PrivilageDescription;
			}
			set
			{
				if ((this._PrivilageDescription != value))
				{
					this.SendPropertyChanging();
					this._PrivilageDescription = value;
					this.SendPropertyChanged("PrivilageDescription");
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

	/// <summary>
	/// Links a role through the Role association and a privilege through the bare PrivilageID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RolePrivilages")]
	public class RolePrivilage : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _RolePrivilageID;

		private int _RoleID;

		private int _PrivilageID;

		/// <summary>
		/// Holds the owning role once it is loaded or assigned.
		/// </summary>
		private EntityRef<Role> _Role;

		public RolePrivilage()
		{
			this._Role = default(EntityRef<Role>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RolePrivilageID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int RolePrivilageID
		{
			get
			{
				return this._RolePrivilageID;
			}
			set
			{
				if ((this._RolePrivilageID != value))
				{
					this.SendPropertyChanging();
					this._RolePrivilageID = value;
					this.SendPropertyChanged("RolePrivilageID");
				}
			}
		}

		/// <summary>
		/// This is the key behind Role, guarded like the other association keys.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleID", DbType="Int NOT NULL")]
		public int RoleID
		{
			get
			{
				return this._RoleID;
			}
			set
			{
				if ((this._RoleID != value))
				{
					// A different RoleID throws once Role is loaded or assigned. Setting Role
					// moves the row between the two roles' sets and updates this id.
					if (this._Role.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RoleID = value;
					this.SendPropertyChanged("RoleID");
				}
			}
		}

		/// <summary>
		/// PrivilageID has no association, so there is no guard and any value is taken.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrivilageID", DbType="Int NOT NULL")]
		public int PrivilageID
		{
			get
			{
				return this._PrivilageID;
			}
			set
			{
				if ((this._PrivilageID != value))
				{
					this.SendPropertyChanging();
					this._PrivilageID = value;
					this.SendPropertyChanged("PrivilageID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Role_RolePrivilage", Storage="_Role", ThisKey="RoleID", OtherKey="RoleID", IsForeignKey=true)]
		public Role Role
		{
			get
			{
				return this._Role.Entity;
			}
			set
			{
				// The old role is kept so that the row can be taken out of its set after the
				// reference is cleared.
				Role previousValue = this._Role.Entity;
				// The body runs on a real change, or on the first assignment to a reference never
				// loaded or assigned.
				if (((previousValue != value)
							|| (this._Role.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. Remove runs the old role's
						// detach callback, which sets Role to null again. With the reference
						// already null and assigned, that nested call sees no change and returns,
						// which ends the round trip.
						this._Role.Entity = null;
						previousValue.RolePrivilages.Remove(this);
					}
					this._Role.Entity = value;
					if ((value != null))
					{
						// Add runs the new role's attach callback, which sets Role to the same
						// value. The nested call sees no change because the reference is already
						// assigned, so the set is updated once.
						value.RolePrivilages.Add(this);
						// Copied after the Add. For a role not yet inserted this is 0, and the
						// context fills in the key when it inserts both.
						this._RoleID = value.RoleID;
					}
					else
					{
						// A null role leaves RoleID at 0.
						this._RoleID = default(int);
					}
					this.SendPropertyChanged("Role");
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

	/// <summary>
	/// Built like RolePrivilage: the role comes through an association, and the company type
	/// through a bare CompanyTypeID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RolesByCompanyTypes")]
	public class RolesByCompanyType : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _RolesByCompanyTypeID;

		private int _RoleID;

		private int _CompanyTypeID;

		private EntityRef<Role> _Role;

		public RolesByCompanyType()
		{
			this._Role = default(EntityRef<Role>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RolesByCompanyTypeID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int RolesByCompanyTypeID
		{
			get
			{
				return this._RolesByCompanyTypeID;
			}
			set
			{
				if ((this._RolesByCompanyTypeID != value))
				{
					this.SendPropertyChanging();
					this._RolesByCompanyTypeID = value;
					this.SendPropertyChanged("RolesByCompanyTypeID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleID", DbType="Int NOT NULL")]
		public int RoleID
		{
			get
			{
				return this._RoleID;
			}
			set
			{
				if ((this._RoleID != value))
				{
					// RoleID cannot change by itself while Role is loaded or assigned; a different
					// value throws.
					if (this._Role.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RoleID = value;
					this.SendPropertyChanged("RoleID");
				}
			}
		}

		/// <summary>
		/// This id has no association to CompanyType, so there is no guard and the value is not
		/// checked.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyTypeID", DbType="Int NOT NULL")]
		public int CompanyTypeID
		{
			get
			{
				return this._CompanyTypeID;
			}
			set
			{
				if ((this._CompanyTypeID != value))
				{
					this.SendPropertyChanging();
					this._CompanyTypeID = value;
					this.SendPropertyChanged("CompanyTypeID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Role_RolesByCompanyType", Storage="_Role", ThisKey="RoleID", OtherKey="RoleID", IsForeignKey=true)]
		public Role Role
		{
			get
			{
				return this._Role.Entity;
			}
			set
			{
				// These are the same clear, remove, store, add and copy steps as
				// RolePrivilage.Role, applied to the role's RolesByCompanyTypes set.
				Role previousValue = this._Role.Entity;
				if (((previousValue != value)
							|| (this._Role.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Role.Entity = null;
						previousValue.RolesByCompanyTypes.Remove(this);
					}
					this._Role.Entity = value;
					if ((value != null))
					{
						value.RolesByCompanyTypes.Add(this);
						this._RoleID = value.RoleID;
					}
					else
					{
						this._RoleID = default(int);
					}
					this.SendPropertyChanged("Role");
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

	/// <summary>
	/// A link row of two bare ints with no associations. A user's roles are found only by querying
	/// this table and matching Roles by RoleID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UserRoles")]
	public class UserRole : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _UserRoleID;

		private int _UserID;

		private int _RoleID;

		public UserRole()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserRoleID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int UserRoleID
		{
			get
			{
				return this._UserRoleID;
			}
			set
			{
				if ((this._UserRoleID != value))
				{
					this.SendPropertyChanging();
					this._UserRoleID = value;
					this.SendPropertyChanged("UserRoleID");
				}
			}
		}

		/// <summary>
		/// There is no guard, because no association reads this id.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="Int NOT NULL")]
		public int UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				if ((this._UserID != value))
				{
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleID", DbType="Int NOT NULL")]
		public int RoleID
		{
			get
			{
				return this._RoleID;
			}
			set
			{
				if ((this._RoleID != value))
				{
					this.SendPropertyChanging();
					this._RoleID = value;
					this.SendPropertyChanged("RoleID");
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

	/// <summary>
	/// Links a user by association to a company by bare CompanyID. A user's UserCompanies set holds
	/// these rows, apart from the user's own CompanyID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UserCompanies")]
	public class UserCompany : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _UserCompanyID;

		private int _UserID;

		private int _CompanyID;

		private EntityRef<User> _User;

		public UserCompany()
		{
			this._User = default(EntityRef<User>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserCompanyID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int UserCompanyID
		{
			get
			{
				return this._UserCompanyID;
			}
			set
			{
				if ((this._UserCompanyID != value))
				{
					this.SendPropertyChanging();
					this._UserCompanyID = value;
					this.SendPropertyChanged("UserCompanyID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="Int NOT NULL")]
		public int UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				if ((this._UserID != value))
				{
					// UserID cannot change by itself while User is loaded or assigned.
					if (this._User.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
				}
			}
		}

		/// <summary>
		/// A bare int with no association to Company.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyID", DbType="Int NOT NULL")]
		public int CompanyID
		{
			get
			{
				return this._CompanyID;
			}
			set
			{
				if ((this._CompanyID != value))
				{
					this.SendPropertyChanging();
					this._CompanyID = value;
					this.SendPropertyChanged("CompanyID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_UserCompany", Storage="_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
		public User User
		{
			get
			{
				return this._User.Entity;
			}
			set
			{
				// Follows the steps of RolePrivilage.Role: clear, leave the old user's
				// UserCompanies set, store, join the new user's set, then copy UserID, which is 0
				// for a user not yet inserted.
				User previousValue = this._User.Entity;
				if (((previousValue != value)
							|| (this._User.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._User.Entity = null;
						previousValue.UserCompanies.Remove(this);
					}
					this._User.Entity = value;
					if ((value != null))
					{
						value.UserCompanies.Add(this);
						this._UserID = value.UserID;
					}
					else
					{
						this._UserID = default(int);
					}
					this.SendPropertyChanged("User");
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

	/// <summary>
	/// Two bare ints that link users and departments, with no associations.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UserDepartments")]
	public class UserDepartment : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _UserDepartmentID;

		private int _UserID;

		private int _DepartmentID;

		public UserDepartment()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserDepartmentID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int UserDepartmentID
		{
			get
			{
				return this._UserDepartmentID;
			}
			set
			{
				if ((this._UserDepartmentID != value))
				{
					this.SendPropertyChanging();
					this._UserDepartmentID = value;
					this.SendPropertyChanged("UserDepartmentID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="Int NOT NULL")]
		public int UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				if ((this._UserID != value))
				{
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepartmentID", DbType="Int NOT NULL")]
		public int DepartmentID
		{
			get
			{
				return this._DepartmentID;
			}
			set
			{
				if ((this._DepartmentID != value))
				{
					this.SendPropertyChanging();
					this._DepartmentID = value;
					this.SendPropertyChanged("DepartmentID");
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

	/// <summary>
	/// The child end of the two-way Company_Department association.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Departments")]
	public class Department : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _DepartmentID;

		private string _DepartmentName;

		private string _DepartmentDescription;

		private string _DepartmentComments;

		private int _CompanyID;

		private EntityRef<Company> _Company;

		public Department()
		{
			this._Company = default(EntityRef<Company>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepartmentID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int DepartmentID
		{
			get
			{
				return this._DepartmentID;
			}
			set
			{
				if ((this._DepartmentID != value))
				{
					this.SendPropertyChanging();
					this._DepartmentID = value;
					this.SendPropertyChanged("DepartmentID");
				}
			}
		}

		/// <summary>
		/// NOT NULL, up to 100 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepartmentName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string DepartmentName
		{
			get
			{
				return this._DepartmentName;
			}
			set
			{
				if ((this._DepartmentName != value))
				{
					this.SendPropertyChanging();
					this._DepartmentName = value;
					this.SendPropertyChanged("DepartmentName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepartmentDescription", DbType="NVarChar(500)")]
		public string DepartmentDescription
		{
			get
			{
				return this._DepartmentDescription;
			}
			set
			{
				if ((this._DepartmentDescription != value))
				{
					this.SendPropertyChanging();
					this._DepartmentDescription = value;
					this.SendPropertyChanged("DepartmentDescription");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepartmentComments", DbType="NVarChar(500)")]
		public string DepartmentComments
		{
			get
			{
				return this._DepartmentComments;
			}
			set
			{
				if ((this._DepartmentComments != value))
				{
					this.SendPropertyChanging();
					this._DepartmentComments = value;
					this.SendPropertyChanged("DepartmentComments");
				}
			}
		}

		/// <summary>
		/// A NOT NULL int that backs Company.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyID", DbType="Int NOT NULL")]
		public int CompanyID
		{
			get
			{
				return this._CompanyID;
			}
			set
			{
				if ((this._CompanyID != value))
				{
					// A different CompanyID throws once Company is loaded or assigned.
					// CopyDeparmentInformationToDepartment writes this setter, so it throws for a
					// department whose Company was read when the DTO names another company.
					if (this._Company.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CompanyID = value;
					this.SendPropertyChanged("CompanyID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Company_Department", Storage="_Company", ThisKey="CompanyID", OtherKey="CompanyID", IsForeignKey=true)]
		public Company Company
		{
			get
			{
				return this._Company.Entity;
			}
			set
			{
				// Uses the same steps as RolePrivilage.Role on Company.Departments. Example:
				// moving a department from company 2 to company 5 takes it out of 2's set, adds it
				// to 5's set and sets CompanyID to 5.
				Company previousValue = this._Company.Entity;
				if (((previousValue != value)
							|| (this._Company.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Company.Entity = null;
						previousValue.Departments.Remove(this);
					}
					this._Company.Entity = value;
					if ((value != null))
					{
						value.Departments.Add(this);
						this._CompanyID = value.CompanyID;
					}
					else
					{
						this._CompanyID = default(int);
					}
					this.SendPropertyChanged("Company");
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

	/// <summary>
	/// Refers to its company one-way, so unlike a Department it appears in no company's set.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Locations")]
	public class Location : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _LocationID;

		private string _LocationName;

		private string _LocationAddress;

		private string _LocationComments;

		private int _CompanyID;

		private EntityRef<Company> _Company;

		public Location()
		{
			this._Company = default(EntityRef<Company>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LocationID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int LocationID
		{
			get
			{
				return this._LocationID;
			}
			set
			{
				if ((this._LocationID != value))
				{
					this.SendPropertyChanging();
					this._LocationID = value;
					this.SendPropertyChanged("LocationID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LocationName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string LocationName
		{
			get
			{
				return this._LocationName;
			}
			set
			{
				if ((this._LocationName != value))
				{
					this.SendPropertyChanging();
					this._LocationName = value;
					this.SendPropertyChanged("LocationName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LocationAddress", DbType="NVarChar(500)")]
		public string LocationAddress
		{
			get
			{
				return this._LocationAddress;
			}
			set
			{
				if ((this._LocationAddress != value))
				{
					this.SendPropertyChanging();
					this._LocationAddress = value;
					this.SendPropertyChanged("LocationAddress");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LocationComments", DbType="NVarChar(500)")]
		public string LocationComments
		{
			get
			{
				return this._LocationComments;
			}
			set
			{
				if ((this._LocationComments != value))
				{
					this.SendPropertyChanging();
					this._LocationComments = value;
					this.SendPropertyChanged("LocationComments");
				}
			}
		}

		/// <summary>
		/// A NOT NULL int that backs Company.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyID", DbType="Int NOT NULL")]
		public int CompanyID
		{
			get
			{
				return this._CompanyID;
			}
			set
			{
				if ((this._CompanyID != value))
				{
					// This is the same guard as Department.CompanyID.
					if (this._Company.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CompanyID = value;
					this.SendPropertyChanged("CompanyID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Company_Location", Storage="_Company", ThisKey="CompanyID", OtherKey="CompanyID", IsForeignKey=true)]
		public Company Company
		{
			get
			{
				return this._Company.Entity;
			}
			set
			{
				// Stores only the reference and the key, because no set on the company side needs
				// updating. A null company stores 0.
				if (((this._Company.Entity != value)
							|| (this._Company.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Company.Entity = value;
					this._CompanyID = ((value != null) ? value.CompanyID : default(int));
					this.SendPropertyChanged("Company");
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

	/// <summary>
	/// The parent location is the bare LocationID, which ClassConverter exposes as
	/// ParentLocationID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SubLocations")]
	public class SubLocation : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _SubLocationID;

		private string _SubLocationName;

		private string _SubLocationAddress;

		private string _SubLocationComments;

		private int _LocationID;

		public SubLocation()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubLocationID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SubLocationID
		{
			get
			{
				return this._SubLocationID;
			}
			set
			{
				if ((this._SubLocationID != value))
				{
					this.SendPropertyChanging();
					this._SubLocationID = value;
					this.SendPropertyChanged("SubLocationID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubLocationName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string SubLocationName
		{
			get
			{
				return this._SubLocationName;
			}
			set
			{
				if ((this._SubLocationName != value))
				{
					this.SendPropertyChanging();
					this._SubLocationName = value;
					this.SendPropertyChanged("SubLocationName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubLocationAddress", DbType="NVarChar(500)")]
		public string SubLocationAddress
		{
			get
			{
				return this._SubLocationAddress;
			}
			set
			{
				if ((this._SubLocationAddress != value))
				{
					this.SendPropertyChanging();
					this._SubLocationAddress = value;
					this.SendPropertyChanged("SubLocationAddress");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubLocationComments", DbType="NVarChar(500)")]
		public string SubLocationComments
		{
			get
			{
				return this._SubLocationComments;
			}
			set
			{
				if ((this._SubLocationComments != value))
				{
					this.SendPropertyChanging();
					this._SubLocationComments = value;
					this.SendPropertyChanged("SubLocationComments");
				}
			}
		}

		/// <summary>
		/// The column is NOT NULL, and with no association it has no guard.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LocationID", DbType="Int NOT NULL")]
		public int LocationID
		{
			get
			{
				return this._LocationID;
			}
			set
			{
				if ((this._LocationID != value))
				{
					this.SendPropertyChanging();
					this._LocationID = value;
					this.SendPropertyChanged("LocationID");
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

	/// <summary>
	/// Pairs a company id and a user id, both bare ints. Nothing in the mapping ties them to
	/// Companies or Users.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CompanyRepresentatives")]
	public class CompanyRepresentative : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _CompanyRepresentativeID;

		private int _CompanyID;

		private int _UserID;

		public CompanyRepresentative()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyRepresentativeID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int CompanyRepresentativeID
		{
			get
			{
				return this._CompanyRepresentativeID;
			}
			set
			{
				if ((this._CompanyRepresentativeID != value))
				{
					this.SendPropertyChanging();
					this._CompanyRepresentativeID = value;
					this.SendPropertyChanged("CompanyRepresentativeID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyID", DbType="Int NOT NULL")]
		public int CompanyID
		{
			get
			{
				return this._CompanyID;
			}
			set
			{
				if ((this._CompanyID != value))
				{
					this.SendPropertyChanging();
					this._CompanyID = value;
					this.SendPropertyChanged("CompanyID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="Int NOT NULL")]
		public int UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				if ((this._UserID != value))
				{
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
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

	/// <summary>
	/// Built like CompanyRepresentative, with a location id in place of the company id.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LocationRepresentatives")]
	public class LocationRepresentative : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _LocationRepresentativeID;

		private int _LocationID;

		private int _UserID;

		public LocationRepresentative()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LocationRepresentativeID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int LocationRepresentativeID
		{
			get
			{
				return this._LocationRepresentativeID;
			}
			set
			{
				if ((this._LocationRepresentativeID != value))
				{
					this.SendPropertyChanging();
					this._LocationRepresentativeID = value;
					this.SendPropertyChanged("LocationRepresentativeID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LocationID", DbType="Int NOT NULL")]
		public int LocationID
		{
			get
			{
				return this._LocationID;
			}
			set
			{
				if ((this._LocationID != value))
				{
					this.SendPropertyChanging();
					this._LocationID = value;
					this.SendPropertyChanged("LocationID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="Int NOT NULL")]
		public int UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				if ((this._UserID != value))
				{
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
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

	/// <summary>
	/// Holds a key and the question text. ClassConverter exposes the key as ID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SecurityQuestions")]
	public class SecurityQuestion : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _SecurityQuestionID;

		private string _Question;

		public SecurityQuestion()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SecurityQuestionID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SecurityQuestionID
		{
			get
			{
				return this._SecurityQuestionID;
			}
			set
			{
				if ((this._SecurityQuestionID != value))
				{
					this.SendPropertyChanging();
					this._SecurityQuestionID = value;
					this.SendPropertyChanged("SecurityQuestionID");
				}
			}
		}

		/// <summary>
		/// NOT NULL, up to 500 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Question", DbType="NVarChar(500) NOT NULL", CanBeNull=false)]
		public string Question
		{
			get
			{
				return this._Question;
			}
			set
			{
				if ((this._Question != value))
				{
					this.SendPropertyChanging();
					this._Question = value;
					this.SendPropertyChanged("Question");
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

	/// <summary>
	/// Each row holds a user id, a password string and a time, with no association to Users.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ChangedPasswords")]
	public class ChangedPassword : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _ChangedPasswordID;

		private int _UserID;

		private string _Password;

		/// <summary>
		/// This field is not nullable, so it must be set before insert, as with
		/// User.PasswordChangedOn.
		/// </summary>
		private System.DateTime _PasswordChangedOn;

		public ChangedPassword()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ChangedPasswordID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ChangedPasswordID
		{
			get
			{
				return this._ChangedPasswordID;
			}
			set
			{
				if ((this._ChangedPasswordID != value))
				{
					this.SendPropertyChanging();
					this._ChangedPasswordID = value;
					this.SendPropertyChanged("ChangedPasswordID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="Int NOT NULL")]
		public int UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				if ((this._UserID != value))
				{
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Password", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string Password
		{
			get
			{
				return this._Password;
			}
			set
			{
				if ((this._Password != value))
				{
					this.SendPropertyChanging();
					this._Password = value;
					this.SendPropertyChanged("Password");
				}
			}
		}

		/// <summary>
		/// This column is outside the concurrency test, like User.PasswordChangedOn.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PasswordChangedOn", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime PasswordChangedOn
		{
			get
			{
				return this._PasswordChangedOn;
			}
			set
			{
				if ((this._PasswordChangedOn != value))
				{
					this.SendPropertyChanging();
					this._PasswordChangedOn = value;
					this.SendPropertyChanged("PasswordChangedOn");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// As in the other classes, this is raised with the one shared empty-name args object.
		/// </summary>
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
