/*
 * Turns a logical view name into a redirect: it looks up the view's URL in configuration and can
 * add an ID or query parameters. Every OpenView overload ends in the single-argument
 * Response.Redirect, which also ends the current response, so code after a call does not normally
 * run. The int and error-page overloads route through the string-ID overload. GetSectionName reads
 * the same configuration entry without redirecting.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using com.syvoto.configuration;
using com.syvoto.configuration.DTOs;
using System.Web;

namespace com.syvoto.controllers
{
    public class NavigationController
    {
        public static void OpenView(string ViewName)
        {
            ViewInformation ViewInfo = CruxConfigurationManager.GetViewInformation(ViewName );
            HttpContext.Current.Response.Redirect(ViewInfo.ViewUrl);
        }
        public static void OpenView(string ViewName,int id)
        {
            OpenView(ViewName, id.ToString());
        }
        public static void OpenView(string ViewName, List<KeyValuePair<string, object>> parameters)
        {
            ViewInformation ViewInfo = CruxConfigurationManager.GetViewInformation(ViewName);
           
            string paramerterString = ViewInfo.ViewUrl;
            // An empty list redirects to the bare URL with no "?"; values are URL-encoded.
            if (parameters.Count > 0)
            {
                paramerterString += "?";
                foreach (KeyValuePair<string, object> parametrer in parameters)
                {
                    // Each pair becomes key=value& with the value's ToString URL-encoded but the
                    // key left unencoded, and the trailing & is trimmed after the loop. Example:
                    // [("a",1),("b","x y")] gives url?a=1&b=x+y. A null value throws at ToString.
                    paramerterString += parametrer.Key + "=" + HttpUtility.UrlEncode(parametrer.Value.ToString()) + "&";

                }
                paramerterString = paramerterString.TrimEnd('&');
            }
            HttpContext.Current.Response.Redirect(paramerterString);
        }
        public static void OpenView(string ViewName, string id)
        {
            ViewInformation ViewInfo = CruxConfigurationManager.GetViewInformation(ViewName);
            string Url = ViewInfo.ViewUrl;
            // The placeholder "[id]" is found and replaced in any case; when no placeholder
            // exists the ID goes into an "id" query value.
            if (ViewInfo.ViewUrl.ToLower().Contains("[id]"))
            {
                // The evaluator returns id literally, so a '$' in the ID is not read as a
                // substitution pattern. Example: "/users/[ID]/edit" with id 7 gives
                // "/users/7/edit", and every occurrence is replaced.
                Url = Regex.Replace(Url, @"\[id\]", m => id, RegexOptions.IgnoreCase);
            }
            else
                Url = ViewInfo.ViewUrl +"?id=" + id;
            HttpContext.Current.Response.Redirect(Url);
        }

        public static void OpenErrorPage(string ErrCodeOrName)
        {
            // Error pages reuse the ID path, so the code or name fills the Error view's [id]
            // placeholder or its id query value.
            OpenView("Error", ErrCodeOrName);
        }

        public static string GetSectionName(string ViewName)
        {
            ViewInformation ViewInfo = CruxConfigurationManager.GetViewInformation(ViewName);

            return ViewInfo.ViewSection;
        }

    }
}
