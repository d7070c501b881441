using System.IO;
using System.Text;
using System.Net;
using System.Text.RegularExpressions;

namespace PF
{
	/// <summary>
	/// htmlRequest の概要の説明です。
	/// </summary>
	class htmlRequest
	{
		public htmlRequest()
		{
		}
		public bool getHtmlSource(string url, System.Text.Encoding enc, out string htmlSrc)
		{
			// Every failure, building the request, getting the response or reading its body, is
			// reported only as false; htmlSrc is left as the empty string set above.
			HttpWebRequest webReq;
			HttpWebResponse webRes = null;
			htmlSrc = "";
			try{
				webReq = WebRequest.Create(url) as HttpWebRequest;
				webRes = webReq.GetResponse() as HttpWebResponse;
				// The body is decoded with the encoding the caller passes, not the one the server
				// declares. Closing the reader releases the response, also when reading fails.
				using (StreamReader sr = new StreamReader(webRes.GetResponseStream(), enc))
				{
					htmlSrc = sr.ReadToEnd();
				}
			}
			catch{
				return false;
			}
			return true;
		}
		public void getMatchSrc(string htmlSrc, string searchStr, out MatchCollection mc)
		{
			// searchStr is used as a regular expression, so metacharacters in it are not matched
			// literally.
			mc = Regex.Matches(htmlSrc, searchStr);
		}
	}
}
