/*
 * Reads, creates, updates and deletes users and their company links, converting between User
 * records and UserInformation DTOs through ClassConverter. Each public method builds its own
 * Queries instance, so its changes are submitted within that call. SaveUser rejects a user name
 * already taken by another user, then either submits edits to an existing record or calls
 * CreateUser. CreateUser generates a temporary password and, inside one transaction, stores the
 * user, its company link and optionally a password-history row. Only afterwards does it email the
 * plain password, and a failed notification is logged and raised while the user stays created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using com.syvoto.DTOs;
using com.syvoto.BusinessObjects;
using com.syvoto.BusinessFacades;
using com.syvoto.BusinessObjects.DatabaseQueries;
using com.syvoto.security.EncryptionAndHashing;
using Enums = com.syvoto.security.EncryptionAndHashing.Enums;
using com.syvoto.web.wrokflows;
using com.syvoto.web.wrokflows.DTOs;
using com.syvoto.notifications;
using com.syvoto.exceptions;
using com.syvoto.logging;
using com.syvoto.logging.Enums;

namespace com.syvoto.BusinessFacades
{
    public class UserFacade
    {
        public List<UserInformation> GetUsers(int CompanyID)
        {
            var query = new Queries();
            var users = query.GetUsers(CompanyID).Select(user => ClassConverter.CopyUserToUserInformation(user));
            return users.ToList();
        }

        /// <summary>
        /// UserID 0 stands for a new user, so an empty DTO is returned instead of querying.
        /// </summary>
        public UserInformation GetUser(int UserID)
        {
            if (UserID == 0)
            {
                return new UserInformation();
            }
            var query = new Queries();
            var dbUser = query.GetUser(UserID);
            return ClassConverter.CopyUserToUserInformation(dbUser);
        }

        public UserInformation GetUser(string UserName)
        {
            var query = new Queries();
            var dbUser = query.GetUser(UserName);
            return ClassConverter.CopyUserToUserInformation(dbUser);
        }

        /// <summary>
        /// UserID 0 selects the create path; any other ID loads the stored record and overwrites it
        /// with the DTO's values. isFeatureSupported decides whether the initial password is also
        /// written to the password history.
        /// </summary>
        public void SaveUser(UserInformation user, Enums.PasswordStorageType passwordstoragetype, bool isFeatureSupported)
        {
            CheckValidity(user);
            Queries userQuery = new Queries();
            User dbUser = new User();
            if (user.UserID != 0)
            {
                dbUser = userQuery.GetUser(user.UserID);
            }
            dbUser = ClassConverter.CopyUserInformationToUser(user, dbUser);
            if (user.UserID != 0)
            {
                userQuery.SubmitChanges();
            }
            else
            {
                CreateUser(user, dbUser, userQuery, passwordstoragetype, isFeatureSupported);
            }
        }

        private void CheckValidity(UserInformation user)
        {
            // Error code "905" is raised when another user already holds this user name.
            if (UserExistInCompany(user))
            {
                throw CruxExceptionManager.CreateNewDatabaseException("905");
            }
        }

        /// <summary>
        /// Matches by user name; a match with the same UserID is the user being edited and does not
        /// count. For a new user with UserID 0, any stored user with that name, say ID 12, makes
        /// this return true.
        /// </summary>
        public bool UserExistInCompany(UserInformation user)
        {
            Queries queries = new Queries();
            User dbUser = queries.GetUserFromCompany(user.UserName);
            if (dbUser != null && dbUser.UserID != user.UserID)
            {
                return true;
            }
            return false;
        }

        private void CreateUser(UserInformation user, User dbUser, Queries userQuery, Enums.PasswordStorageType passwordStorageType, bool isFeatureSupported)
        {
            // Key is the plain password that gets emailed; Value is the form that is stored.
            var passwordPair = GenerateRandomPassword(passwordStorageType);
            string actualpassword = passwordPair.Key;
            using (var scope = new TransactionScope())
            {
                dbUser.Password = passwordPair.Value;
                // Forces the user to replace the generated password, recording now as the change
                // time.
                dbUser.IsResetPasswordNeeded = true;
                dbUser.PasswordChangedOn = System.DateTime.Now;
                // Links the new user to its own CompanyID through a UserCompany row inserted
                // together with the user.
                UserCompany Usercompany = new UserCompany();
                Usercompany.User = dbUser;
                Usercompany.CompanyID = dbUser.CompanyID;
                dbUser.UserCompanies.Add(Usercompany);
                try
                {
                    userQuery.InsertUser(dbUser);
                    if (isFeatureSupported)
                    {
                        SaveNewPassword(dbUser, userQuery);
                    }
                    userQuery.SubmitChanges();
                    // Without Complete, leaving the using block rolls back the insert.
                    scope.Complete();
                }
                catch (Exception e)
                {
                    scope.Dispose(); throw e;
                }
            }
            // Runs after the transaction has committed, so a notification failure does not undo
            // the user; the error is logged and the caller receives the "701" notification
            // exception instead.
            try
            {
                CreateUserNotification Notification = new CreateUserNotification();
                Notification.SendCreateUserNotificationToUser(user, actualpassword);
            }
            catch (Exception e)
            {
                ApplicationLogger.LogApplicationMessage(e.Message, ApplicationLogType.Error, e.StackTrace);
                throw CruxExceptionManager.CreateNewNotificationException("701");
            }
        }

        /// <summary>
        /// Copies the stored password and its change time into a ChangedPassword row; this only
        /// queues it, and the caller's SubmitChanges writes it.
        /// </summary>
        private void SaveNewPassword(User dbUser, Queries query)
        {
            ChangedPassword changedPassword = new ChangedPassword();
            changedPassword.Password = dbUser.Password;
            changedPassword.PasswordChangedOn = dbUser.PasswordChangedOn;
            changedPassword.UserID = dbUser.UserID;
            query.InsertPassword(changedPassword);
        }

        /// <summary>
        /// Takes the first six characters of a new GUID's string form, so the password is six hex
        /// digits, e.g. "3f2a9c" from "3f2a9c71-...". With the Encrypted storage type the stored
        /// value is its hash; otherwise the plain text is stored.
        /// </summary>
        private KeyValuePair<string, string> GenerateRandomPassword(Enums.PasswordStorageType passwordStorageType)
        {
            Guid guid = Guid.NewGuid();
            string actualpassword = guid.ToString().Substring(0, 6);
            string password = actualpassword;
            if (passwordStorageType == Enums.PasswordStorageType.Encrypted)
            {
                password = com.syvoto.security.EncryptionAndHashing.Hasher.GetHash(actualpassword);
            }
            return new KeyValuePair<string, string>(actualpassword, password);
        }

        /// <summary>
        /// Loads the entity first because the query's DeleteUser takes a User rather than an ID.
        /// </summary>
        public void DeleteUser(int UserID)
        {
            Queries query = new Queries();
            User dbUser = query.GetUser(UserID);
            query.DeleteUser(dbUser);
        }

        public List<UserInformation> GetAllUsers()
        {
            Queries query = new Queries();
            var usersList = query.GetAllUsers().Select(user => ClassConverter.CopyUserToUserInformation(user));
            return usersList.ToList();
        }

        public List<CompanyInformation> GetCompaniesForUser(int userid)
        {
            Queries query = new Queries();
            var companies = query.GetCompaniesForUser(userid);
            return companies.ToList();
        }

        /// <summary>
        /// Replaces rather than merges: every existing UserCompany row for the user is queued for
        /// deletion, then one row per selected company is queued, and a single SubmitChanges writes
        /// both sets. An empty selectedCompanies leaves the user with no company links.
        /// </summary>
        public void AssignCompaniesToUser(int userid, List<CompanyInformation> selectedCompanies)
        {
            Queries query = new Queries();
            var dbusercompanies = query.GetUserCompanyForUser(userid);
            foreach (UserCompany usercompany in dbusercompanies)
            {
                query.DeleteCompanyAssociationForUser(usercompany, false);
            }
            foreach (CompanyInformation company in selectedCompanies)
            {
                var usercompany = new UserCompany()
                {
                    UserID = userid,
                    CompanyID = company.CompanyID
                };
                query.AssignUserToCompany(usercompany, false);
            }
            query.SubmitChanges();
        }

        /// <summary>
        /// Resolves the name to an ID and reuses the ID overload.
        /// </summary>
        public List<CompanyInformation> GetCompaniesForUser(string UserName)
        {
            int userid = GetUser(UserName).UserID;
            return GetCompaniesForUser(userid);
        }

        /// <summary>
        /// Stamps the current local time as the last login and submits immediately.
        /// </summary>
        public void SetLastLoginTime(int userId)
        {
            Queries query = new Queries();
            User user = query.GetUser(userId);
            user.LastLoginTime = DateTime.Now;
            query.SubmitChanges();
        }
    }
}
