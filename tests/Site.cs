using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace UI.PlanApprovalRPTItem.Tests
{
    /// <summary>
    /// A browser for the running site: signs in through stubs/Login.aspx, keeps the cookies and posts forms back.
    /// </summary>
    public class Site
    {
        public static readonly string Year = (DateTime.Now.Year - 1911).ToString();
        private readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        { BaseAddress = new Uri("http://127.0.0.1:8080"), Timeout = TimeSpan.FromMinutes(3) };
        private Uri url;
        public string Html;

        public Site(int user)
        {
            Send("/stubs/Login.aspx?UserSysNo=" + user + "&UserName=user" + user + "&MenuID=PlanRPT", null);
        }

        public void Get(string path)
        {
            Send(path, null);
        }

        /// <summary>
        /// Posts the form with the button clicked and the changes given as name, value pairs.
        /// </summary>
        public void Post(string button, params string[] changes)
        {
            var fields = Fields();
            fields[button] = "x";
            for (int i = 0; i < changes.Length; i += 2)
                fields[changes[i]] = changes[i + 1];
            Send(new Uri(url, Attr(Regex.Match(Html, "<form [^>]*>").Value, "action")).PathAndQuery, fields);
        }

        /// <summary>
        /// Clicks the row's 選取 link, which posts back to the address it carries.
        /// </summary>
        public void Select(int row)
        {
            var link = Regex.Matches(Html, "DoPostback\\(&quot;(.*?)&quot;,&quot;&quot;,&quot;(.*?)&quot;")[row].Groups;
            var fields = Fields();
            fields["__EVENTTARGET"] = link[1].Value;
            Send(HttpUtility.HtmlDecode(link[2].Value), fields);
        }

        private void Send(string path, Dictionary<string, string> form)
        {
            var response = form == null ? http.GetAsync(path).Result : http.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// What a browser posts: the inputs but buttons and disabled ones, and each enabled list's choice.
        /// </summary>
        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input [^>]*>"))
                if (m.Value.Contains(" name=") && !Regex.IsMatch(m.Value, "type=\"(submit|button)\"|disabled="))
                    fields[Attr(m.Value, "name")] = Attr(m.Value, "value");
            foreach (Match m in Regex.Matches(Html, "<select name=\"(.*?)\"([^>]*)>(.*?)</select>", RegexOptions.Singleline))
                if (!m.Groups[2].Value.Contains("disabled"))
                {
                    var option = Regex.Match(m.Groups[3].Value, "<option selected[^>]*>");
                    fields[m.Groups[1].Value] = Attr((option.Success ? option : Regex.Match(m.Groups[3].Value, "<option[^>]*>")).Value, "value");
                }
            return fields;
        }

        public string Tag(string id)
        {
            return Regex.Match(Html, "<(input|select)[^>]*id=\"" + id + "\"[^>]*>").Value;
        }

        /// <summary>
        /// Each grid row: its tooltip (year_code), then its cells' texts.
        /// </summary>
        public List<string[]> Rows()
        {
            return Regex.Matches(Html, "<tr title=\"(.*?)\">(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(r => new[] { r.Groups[1].Value }.Concat(Regex.Matches(r.Groups[2].Value, "<td>(?:<a[^>]*>)?(.*?)(?:</a>)?</td>")
                    .Cast<Match>().Select(c => c.Groups[1].Value)).ToArray()).ToList();
        }

        public string[] Codes()
        {
            return Rows().Select(r => r[2]).ToArray();
        }

        private static string Attr(string tag, string name)
        {
            return HttpUtility.HtmlDecode(Regex.Match(tag, " " + name + "=\"(.*?)\"").Groups[1].Value);
        }
    }
}
