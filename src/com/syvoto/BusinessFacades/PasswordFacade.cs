/*
 * Changes a user's stored password, hashing it first when the storage type is Hashed, and keeps a
 * bounded history of earlier passwords so reuse can be detected. Each ResetPassword overload loads
 * the user through a new Queries instance and updates the password fields. When the feature flag
 * is set, it calls SavePassword with that same Queries instance to trim and extend the history. It
 * then calls SubmitChanges once on that instance. IsPasswordUsedBefore hashes the candidate the
 * same way and compares it against the newest savedPasswordCount history entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.syvoto.security.EncryptionAndHashing;
using Enums = com.syvoto.security.EncryptionAndHashing.Enums;
using com.syvoto.BusinessObjects.DatabaseQueries;
using com.syvoto.BusinessObjects;

namespace com.syvoto.BusinessFacades
{  
    public class PasswordFacade
    {
        /// <summary>
        /// This overload also records a new security question and answer, so it always clears the
        /// reset-needed flag.
        /// </summary>
        public void ResetPassword(int userid, string password, Enums.PasswordStorageType passwordstoragetype, int securityQuesId, string ans,int savedPasswordCount,bool isFeatureSupported)
        {
            string pass = password;
            // The password is hashed only for the Hashed storage type; any other type stores the
            // value as given. Callers of IsPasswordUsedBefore must pass the same storage type, or
            // the history values will not match.
            if (passwordstoragetype == Enums.PasswordStorageType.Hashed)
            {
                pass = Hasher.GetHash(pass);
            }

            Queries query = new Queries();
            User user = query.GetUser(userid);

            user.Password = pass;
            // SavePassword must run after these assignments, because InsertChangedPassword copies
            // Password and PasswordChangedOn from this user into the history row.
            user.PasswordChangedOn = DateTime.Now;
            user.IsResetPasswordNeeded = false;
            user.SecurityQuestionID = securityQuesId;
            user.SecurityAnswer=ans;

            if (isFeatureSupported)
            {
                SavePassword(user, savedPasswordCount, query);
            }
            
            query.SubmitChanges();
        }

        public void ResetPassword(int userid, string password, Enums.PasswordStorageType passwordstoragetype, int savedPasswordCount, bool isFeatureSupported)
        {
            string pass = password;
            if (passwordstoragetype == Enums.PasswordStorageType.Hashed)
            {
                pass = Hasher.GetHash(pass);
            }

            Queries query = new Queries();
            User user = query.GetUser(userid);

            user.Password = pass;
            user.PasswordChangedOn = DateTime.Now;
            // A reset stays pending when no security answer is on record, so a user without an
            // answer is still flagged after this change.
            user.IsResetPasswordNeeded = (user.SecurityAnswer!=null)?false:true;
            if (isFeatureSupported)
            {
                SavePassword(user, savedPasswordCount, query);
            }
         
            query.SubmitChanges();
        }

        /// <summary>
        /// Trims the user's history so that, once the new row is added, at most savedPasswordCount
        /// rows remain. The oldest rows are removed first.
        /// </summary>
        internal void SavePassword(User dbUser, int savedPasswordCount, Queries query)
        {
            List<ChangedPassword> savedPasswords = query.GetChangedPasswordByUserID(dbUser.UserID).ToList();
            if (savedPasswords.Count() >= savedPasswordCount)
            {
                // Sorting ascending and then reversing puts the newest entry first, so the entries
                // at the end of the list are the oldest ones to drop.
                savedPasswords=savedPasswords.OrderBy(c => c.PasswordChangedOn).ToList(); 
                savedPasswords.Reverse();    
                    
                List<ChangedPassword> deleteListPasswords = new List<ChangedPassword>();
                // This loop deletes indices Count-1 down to savedPasswordCount-1. For example,
                // with 5 saved rows and a limit of 3, it deletes indices 4, 3 and 2. That leaves
                // the 2 newest rows, and the insert below brings the total back to 3.
                for(int count=savedPasswords.Count;count>savedPasswordCount-1;count--)
                {
                     deleteListPasswords.Add(savedPasswords[count - 1]);
                }

                query.DeleteSavedPassword(deleteListPasswords);
                InsertChangedPassword(query, dbUser);   
            }
            else
            {
                InsertChangedPassword(query, dbUser);
            }

        }

        /// <summary>
        /// Copies the value already stored on the user, which is the hash when hashing is in use,
        /// together with its change time.
        /// </summary>
        private void InsertChangedPassword(Queries query, User dbUser)
        {
            ChangedPassword changedPassword = new ChangedPassword();
            changedPassword.Password = dbUser.Password;
            changedPassword.PasswordChangedOn = dbUser.PasswordChangedOn;
            changedPassword.UserID = dbUser.UserID;
            query.InsertPassword(changedPassword);
        }

        /// <summary>
        /// Unlike the overload taking a user ID, this one leaves the security question alone and
        /// clears the reset flag unconditionally.
        /// </summary>
        public void ResetPassword(string userName, string password, Enums.PasswordStorageType passwordstoragetype, int savedPasswordCount,bool isFeatureSupported)
        {
            string pass = password;
            if (passwordstoragetype == Enums.PasswordStorageType.Hashed)
            {
                pass = Hasher.GetHash(pass);
            }

            Queries query = new Queries();
            User user = query.GetUser(userName);

            user.Password = pass;
            user.PasswordChangedOn = DateTime.Now;
            user.IsResetPasswordNeeded = false;

            if (isFeatureSupported)
            {
                SavePassword(user, savedPasswordCount, query);
            }
           
            query.SubmitChanges();
        }


        /// <summary>
        /// Only the newest savedPasswordCount entries count as "used before". For example, with 7
        /// entries and a limit of 5, the list is sorted oldest first and the first 2 entries are
        /// removed before comparing.
        /// </summary>
        public bool IsPasswordUsedBefore(string password,int userId, Enums.PasswordStorageType passwordStorageType, int savedPasswordCount)
        {
            Queries query = new Queries();
            if (passwordStorageType == Enums.PasswordStorageType.Hashed)
            {
                password = Hasher.GetHash(password);
            }
            List<ChangedPassword> savedPasswordList = query.GetChangedPasswordByUserID(userId).ToList();
           
            savedPasswordList = savedPasswordList.OrderBy(c => c.PasswordChangedOn).ToList(); 
            if (savedPasswordList.Count > savedPasswordCount)
            {
                 int extraCount = savedPasswordList.Count - savedPasswordCount;
                 savedPasswordList.RemoveRange(0, extraCount);
            }


            // The match is exact string equality against the stored value.
            if (savedPasswordList.Where(p => p.Password == password).Count() > 0)
            {
                return true;               
            }

            return false;
        }

        /// <summary>
        /// Resolves the user name to an ID and then delegates to the ID-based overload.
        /// </summary>
        public bool IsPasswordUsedBefore(string password, string userName, Enums.PasswordStorageType passwordStorageType, int savedPasswordCount)
        {
            Queries query = new Queries();
            User user = query.GetUser(userName);
            return IsPasswordUsedBefore(password, user.UserID, passwordStorageType, savedPasswordCount);

        }

    }
}
