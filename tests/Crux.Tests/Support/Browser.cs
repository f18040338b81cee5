using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Crux.Tests.Support
{
    /// <summary>
    /// A browser for the started site (README's start command, http://127.0.0.1:8080/): keeps cookies,
    /// follows redirects, and posts a page's form back as WebForms does, with every field the page holds.
    /// </summary>
    public class Browser
    {
        public const string Site = "http://127.0.0.1:8080";
        private readonly HttpClient client;
        public string Html { get; private set; }
        public Uri Url { get; private set; }

        public Browser()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true });
            client.Timeout = TimeSpan.FromSeconds(120);
        }

        public Browser Get(string path)
        {
            return Load(client.GetAsync(path.StartsWith("http") ? path : Site + path).Result);
        }

        /// <summary>Signs in on the login page.</summary>
        public Browser SignIn(string user, string password)
        {
            return Get("/Login.aspx").Set("txtUserName", user).Set("txtPassword", password).Click("btnLogin");
        }

        private readonly Dictionary<string, string> changes = new Dictionary<string, string>();
        private readonly List<string> unchecks = new List<string>();

        /// <summary>Sets the form field of the given id (a text box, list or check box).</summary>
        public Browser Set(string id, string value)
        {
            changes[FieldName(id)] = value;
            return this;
        }

        /// <summary>Clears a check box or a check list item that the page shows checked.</summary>
        public Browser Uncheck(string id)
        {
            unchecks.Add(FieldName(id));
            return this;
        }

        /// <summary>Chooses the option of a drop-down list by its shown text.</summary>
        public Browser Select(string id, string text)
        {
            string name = FieldName(id);
            Match select = Regex.Match(Html, "<select[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
            Match option = Regex.Match(select.Groups[1].Value, "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(WebUtility.HtmlEncode(text)) + "\\s*</option>");
            if (!option.Success) throw new InvalidOperationException("No option " + text + " in " + name);
            return Set(name, WebUtility.HtmlDecode(option.Groups[1].Value));
        }

        /// <summary>Presses a submit button (or image button) by its id.</summary>
        public Browser Click(string id)
        {
            string name = FieldName(id);
            Match input = Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            Dictionary<string, string> form = Form();
            if (input.Value.Contains("type=\"image\""))
            {
                form[name + ".x"] = "1";
                form[name + ".y"] = "1";
            }
            else
                form[name] = Attribute(input.Value, "value") ?? "";
            return Submit(form);
        }

        /// <summary>Fires a __doPostBack (link, grid command, AutoPostBack list) whose target is, or ends with $, the id.</summary>
        public Browser PostBack(string target, string argument = "")
        {
            const string quote = "\\\\?(?:&#39;|')";
            Match link = Regex.Match(Html, "__doPostBack\\(" + quote + "([^&'\\\\]*?" + Regex.Escape(target) + ")" + quote + "," + quote + Regex.Escape(argument) + quote + "\\)");
            if (!link.Success) throw new InvalidOperationException("No postback " + target + " " + argument + " on " + Url);
            Dictionary<string, string> form = Form();
            form["__EVENTTARGET"] = link.Groups[1].Value;
            form["__EVENTARGUMENT"] = argument;
            return Submit(form);
        }

        /// <summary>Clicks the link, by its text, that posts the page to another address (a PostBackUrl).</summary>
        public Browser ClickCrossPageLink(string text)
        {
            Match link = Regex.Match(Html, "WebForm_DoPostback\\(&quot;([^&]*)&quot;,&quot;([^&]*)&quot;,&quot;([^&]*)&quot;[^>]*>" + Regex.Escape(text) + "</a>");
            if (!link.Success) throw new InvalidOperationException("No cross-page link " + text + " on " + Url);
            Dictionary<string, string> form = Form();
            form["__EVENTTARGET"] = link.Groups[1].Value;
            form["__EVENTARGUMENT"] = link.Groups[2].Value;
            return Submit(form, WebUtility.HtmlDecode(link.Groups[3].Value));
        }

        /// <summary>Ticks a check box or a check list item (Mono posts the box's own value back).</summary>
        public Browser Check(string id)
        {
            string name = FieldName(id);
            Match input = Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            return Set(name, WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? "on"));
        }

        /// <summary>Whether the page's error panel (ErrorNotification) shows the error code.</summary>
        public bool ShowsError(string code)
        {
            return Regex.IsMatch(Html, "lblErrorCode\">" + code + "<");
        }

        private Browser Submit(Dictionary<string, string> form, string action = null)
        {
            action = action ?? WebUtility.HtmlDecode(Attribute(Regex.Match(Html, "<form[^>]*>").Value, "action") ?? "");
            changes.Clear();
            unchecks.Clear();
            // FormUrlEncodedContent refuses values over 64 KB, which a big grid's view state exceeds.
            string body = string.Join("&", form.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)));
            return Load(client.PostAsync(new Uri(Url, action), new StringContent(body, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result);
        }

        private Dictionary<string, string> Form()
        {
            var form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
            {
                string name = Attribute(input.Value, "name"), type = (Attribute(input.Value, "type") ?? "text").ToLower();
                if (name == null || type == "submit" || type == "image" || type == "button") continue;
                if ((type == "checkbox" || type == "radio") && !input.Value.Contains("checked")) continue;
                form[name] = WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            foreach (Match select in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match option = Regex.Match(select.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected");
                if (!option.Success) option = Regex.Match(select.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                if (option.Success) form[WebUtility.HtmlDecode(select.Groups[1].Value)] = WebUtility.HtmlDecode(option.Groups[1].Value + option.Groups[2].Value);
            }
            foreach (Match area in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                form[WebUtility.HtmlDecode(area.Groups[1].Value)] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
            foreach (string name in unchecks) form.Remove(name);
            foreach (var change in changes) form[change.Key] = change.Value;
            return form;
        }

        /// <summary>The name of the field with that id, or of the one field inside the user control with that id.</summary>
        private string FieldName(string id)
        {
            var names = Regex.Matches(Html, "name=\"([^\"]*)\"").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
            string found = names.FirstOrDefault(n => n == id || n.EndsWith("$" + id)) ?? names.FirstOrDefault(n => n.Contains("$" + id + "$"));
            if (found != null) return found;
            throw new InvalidOperationException("No field " + id + " on " + Url);
        }

        private static string Attribute(string tag, string attribute)
        {
            Match match = Regex.Match(tag, "\\s" + attribute + "=\"([^\"]*)\"");
            return match.Success ? match.Groups[1].Value : null;
        }

        private Browser Load(HttpResponseMessage response)
        {
            Html = response.Content.ReadAsStringAsync().Result;
            Url = response.RequestMessage.RequestUri;
            if ((int)response.StatusCode >= 500) throw new InvalidOperationException(Url + " answered " + response.StatusCode + ":\n" + Html);
            return this;
        }
    }
}
