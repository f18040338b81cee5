/*
 * Resets a user's password and checks security-question answers. ResetPassword creates a random
 * six-character password and stores either its hash or the plain text, depending on the storage
 * type. It can also record the password through PasswordFacade, commits the change, and then
 * e-mails the plain password to the user. ValidateDetails compares the stored question ID and
 * answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using com.syvoto.DTOs;
using com.syvoto.BusinessObjects.DatabaseQueries;
using com.syvoto.BusinessObjects;
using com.syvoto.security.EncryptionAndHashing;
using com.syvoto.notifications;
using com.syvoto.logging;
using com.syvoto.logging.Enums;
using com.syvoto.exceptions;
using com.syvoto.security.EncryptionAndHashing.Enums;

namespace com.syvoto.BusinessFacades
{
    public class ForgotPasswordFacade
    {
        private static string CreateRandomPassword(int length)
        {
            const string characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            // Rejection sampling keeps every character equally likely. With 62 characters, 256 %
            // 62 is 8, so the limit is 248: bytes 0 to 247 map four times onto each character, and
            // bytes 248 to 255 are thrown away and redrawn.
            int limit = 256 - (256 % characters.Length);
            var result = new char[length];
            var buffer = new byte[1];
            using (var rng = new RNGCryptoServiceProvider())
            {
                int i = 0;
                while (i < length)
                {
                    rng.GetBytes(buffer);
                    if (buffer[0] >= limit)
                    {
                        continue;
                    }
                    result[i++] = characters[buffer[0] % characters.Length];
                }
            }
            return new string(result);
        }

        private KeyValuePair<string, string> GenerateRandomPassword(PasswordStorageType passwordStorageType)
        {
            string newPassword = CreateRandomPassword(6);
            string newEncryptedPassword = newPassword;

            // The pair holds the plain password as Key, which is e-mailed, and the stored form as
            // Value. The stored form is a hash only for Hash storage, and the plain text
            // otherwise.
            if (passwordStorageType == PasswordStorageType.Hash)
            {
                newEncryptedPassword = Hasher.GetHash(newPassword);
            }

            return new KeyValuePair<string, string>(newPassword, newEncryptedPassword);
        }

        public void ResetPassword(string userName, PasswordStorageType passwordStorageType, int savedPasswordCount, bool isFeatureSupported)
        {
            var passwordFacade = new PasswordFacade();           

            var passwordPair = GenerateRandomPassword(passwordStorageType);
            string newPassword = passwordPair.Key;
            var queries = new Queries();
            var user = queries.GetUser(userName);
            user.Password = passwordPair.Value;

            user.PasswordChangedOn = DateTime.Now;
            user.IsResetPasswordNeeded = true;

            // SavePassword gets the same Queries instance so its writes go out with the user
            // change in the single SubmitChanges below.
            if (isFeatureSupported)
            {
                passwordFacade.SavePassword(user, savedPasswordCount, queries);
            }

            // The new password is committed before the e-mail is sent. So if sending fails, the
            // password stays changed, the error is logged, and notification exception "701" is
            // thrown.
            queries.SubmitChanges();
            try
            {
                var notification = new CreateForgotPasswordNotification();
                notification.SendForgotPasswordNotificationToUser(user.FirstName + " " + user.LastName, newPassword,
                                                                user.UserName);
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
                throw CruxExceptionManager.CreateNewNotificationException("701");
            }
        }

        public List<SecurityQuestionInformation> GetAllSecurityQuestions()
        {
            var query = new Queries();
            var securityQuestions = query.GetAllSecurityQuestions()
                                         .Select(
                                             question =>
                                             ClassConverter.CopySecurityQuestionToSecurityQuestionInformation(question));
            return securityQuestions.ToList();
        }

        public Boolean ValidateDetails(string userName, int securityQuesId, string ans)
        {
            var query = new Queries();
            var userDetail = query.GetUser(userName);
            // Both the question ID and the answer must match, and the answer is compared after
            // lower-casing both sides.
            if (userDetail.SecurityQuestionID == securityQuesId &&
                userDetail.SecurityAnswer.ToLower() == ans.ToLower())
            {
                return true;
            }
            return false;
        }
    }
}
