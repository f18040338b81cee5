/*
 * Wraps the ASP.NET session in typed properties, each reading and writing a fixed key in
 * HttpContext.Current.Session. Any number of SessionData instances therefore share the same
 * values. Only the CurrentUser and CurrentUserRole getters check that a user is stored; when none
 * is, they redirect to the login page and end the response.
 */
using System;
using com.syvoto.DTOs;
using System.Web;

namespace com.syvoto.controllers
{
    public class SessionData
    {
        public UserInformation CurrentUser
        {
            get { CheckSessionValidity(); return (UserInformation)HttpContext.Current.Session["user"]; }
            set { HttpContext.Current.Session["user"] = value; }
        }
        public string CurrentUserRole
        {
            // The validity check looks only at the user key, so a stored user without a stored
            // role still makes ToString throw here.
            get { CheckSessionValidity(); return HttpContext.Current.Session["userRole"].ToString(); }
            set { HttpContext.Current.Session["userRole"] = value; }
        }

        public string CurrentView
        {
            // No validity check; reading an unset key makes ToString throw NullReferenceException,
            // and the same holds for CurrentViewSection.
            get { return HttpContext.Current.Session["currentview"].ToString(); }
            set { HttpContext.Current.Session["currentview"] = value; }
        }

       
        public CompanyInformation CurrentCompany
        {
            // The cast yields null when the key is unset, unlike the string properties, which
            // throw.
            get { return (CompanyInformation)HttpContext.Current.Session["organization"]; }
            set { HttpContext.Current.Session["organization"]= value; }
        }

        public string CurrentViewSection
        {
            get { return HttpContext.Current.Session["currentviewsection"].ToString(); }
            set { HttpContext.Current.Session["currentviewsection"] = value; }
        }

        public object PageData
        {
            get { return HttpContext.Current.Session["pagedata"]; }
            set { HttpContext.Current.Session["pagedata"] = value; }
        }

        /// <summary>
        /// RedirectToLoginPage only sets up the redirect; Response.End is what stops the rest of
        /// the page from running.
        /// </summary>
        private void CheckSessionValidity()
        {
            if (HttpContext.Current.Session["user"] == null)
            {
                System.Web.Security.FormsAuthentication.RedirectToLoginPage();
                HttpContext.Current.Response.End();
            }
        }

        public bool IsFirstTimeLogin
        {
            // Convert.ToBoolean returns false for a missing key, so an unset flag reads as false;
            // the same holds for IsForgotPasswordDone.
            get { return Convert.ToBoolean(HttpContext.Current.Session["IsFirstTimeLogin"]); }
            set { HttpContext.Current.Session["IsFirstTimeLogin"] = value; }
        }

        public bool IsForgotPasswordDone
        {
            get { return Convert.ToBoolean(HttpContext.Current.Session["IsForgotPasswordDone"]); }
            set { HttpContext.Current.Session["IsForgotPasswordDone"] = value; }
        }
    }
}
