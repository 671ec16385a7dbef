/*
 * Drives the UID02185AUI screen end to end. Each test builds a query string, runs the handler
 * against a hand-made HttpContext and checks the rendered HTML with patterns. xUnit creates a new
 * instance for each test, so the constructor rebuilds the database at ZZGeneral.DbName() every
 * time. This means saves and deletes in one test never reach another. Two helpers read back an
 * input's value and the message list, so assertions work on page text only.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Ixlelin.Framework.Util;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
	// The screen as the web host calls it: UID02185AUI handles a request whose fields stand in its query string.
	public class UID02185AUITests
	{
		/// <summary>
		/// Marks the request as a postback from the LIVE-ADMIN block. The trailing "&amp;" lets
		/// callers append the event fields directly.
		/// </summary>
		private const string ZZADMIN = "ZZLiveBlock=LIVE-ADMIN&IsPostBack=1&";
		/// <summary>
		/// Key fields of the seeded row DEFAULT/UID02186A. The leading "&amp;" lets this be
		/// appended after the last field of any query.
		/// </summary>
		private const string ZZKEYS = "&Txt_ZNTHEMEM_THEME_CODE=DEFAULT&Txt_ZNTHEMEM_UID_CODE=UID02186A&Txt_ZNTHEMEM_TABLE_NAME=ZNTHEMEH&Txt_ZNTHEMEM_COLUMN_NAME=THEME_NAME";

		public UID02185AUITests() { ZZDatabase.CreateAt(ZZGeneral.DbName()); }

		private static string Request(string cQuery)
		{
			StringWriter objOutput = new StringWriter();
			// The response writes into objOutput, which is how the rendered page is captured and
			// returned.
			HttpContext objHttpContext = new HttpContext(new HttpRequest("UID02185A.aspx", "http://127.0.0.1/UID02185A.aspx", cQuery), new HttpResponse(objOutput));
			// Setting HttpContext.Current as well makes this context reachable to code that reads
			// the static property instead of the argument.
			HttpContext.Current = objHttpContext;
			((IHttpHandler)new UID02185AUI()).ProcessRequest(objHttpContext);
			return objOutput.ToString();
		}

		private static string Field(string cPage, string cName)
		{
			// Expects name before value in the tag. A failed match yields "", so a missing input
			// reads as empty. HtmlDecode turns entities back into the raw text.
			return HttpUtility.HtmlDecode(Regex.Match(cPage, "name=\"" + cName + "\" value=\"([^\"]*)\"").Groups[1].Value);
		}

		/// <summary>
		/// Singleline lets "." cross line breaks, and the lazy match stops at the first
		/// "&lt;/ul&gt;". With no list the result is "", which tests compare against.
		/// </summary>
		private static string Messages(string cPage) { return Regex.Match(cPage, "<ul class=\"messages\">(.*?)</ul>", RegexOptions.Singleline).Groups[1].Value; }

		[Fact]
		public void OpensTheScreenWithItsList()
		{
			// No IsPostBack marks a first load. The lnk_ parameter presets the theme code shown in
			// the form.
			string cPage = Request("ZZLiveBlock=LIVE-ADMIN&lnk_ZNTHEMEM_THEME_CODE=DARK");
			Assert.Contains("<title>Theme column layout</title>", cPage);
			Assert.Contains("<td>UID02187A</td>", cPage);
			Assert.Contains(">First</button>", cPage);
			Assert.Contains("Security code 1", cPage);
			Assert.Equal("DARK", Field(cPage, "Txt_ZNTHEMEM_THEME_CODE"));
		}

		[Fact]
		public void TheRestrictedUserBrowsesOnlyItsRowsWithoutSecurityCaptionsAndMayNotSave()
		{
			// For the clerk, the last row reached is UID02186A, and the security captions stay
			// hidden.
			string cPage = Request("ZZLiveBlock=LIVE-CLERK&IsPostBack=1&ZZEventArgs=RETRIEVE;LAST&ZZEventStatus=VIEW");
			Assert.Equal("UID02186A", Field(cPage, "Txt_ZNTHEMEM_UID_CODE"));
			Assert.DoesNotContain("Security code 1", cPage);
			cPage = Request("ZZLiveBlock=LIVE-CLERK&IsPostBack=1&ZZEventArgs=SAVE&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=UPDATE" + ZZKEYS);
			Assert.Contains("no right to change", Messages(cPage));
			// A block name outside the known ones is refused access outright.
			Assert.Contains("no right to access", Messages(Request("ZZLiveBlock=UNKNOWN&ZZEventArgs=RETRIEVE;FIRST")));
		}

		[Fact]
		public void AddShowsTheDefaultsAndSaveAddsTheRow()
		{
			string cPage = Request(ZZADMIN + "ZZEventArgs=DEFAULT&ZZEventStatus=ADDNEW");
			Assert.Equal("ADDNEW", Field(cPage, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("1", Field(cPage, "Txt_ZNTHEMEM_COLUMN_COLS"));
			Assert.Contains("<option value=\"UID02187A\">", cPage);

			string cFields = "&Txt_ZNTHEMEM_THEME_CODE=DARK&Txt_ZNTHEMEM_UID_CODE=UID02187A&Txt_ZNTHEMEM_TABLE_NAME=ZUPRGHDM&Txt_ZNTHEMEM_COLUMN_COLS=1&Txt_ZNTHEMEM_COLUMN_ROWS=1";
			// This save lacks a column name. It fails, stays in ADDNEW and keeps the values
			// entered.
			cPage = Request(ZZADMIN + "ZZEventArgs=SAVE&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW" + cFields);
			Assert.Equal("<li>Column must be entered </li>", Messages(cPage));
			Assert.Equal("ADDNEW", Field(cPage, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("ZUPRGHDM", Field(cPage, "Txt_ZNTHEMEM_TABLE_NAME"));

			cPage = Request(ZZADMIN + "ZZEventArgs=SAVE&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW&Txt_ZNTHEMEM_COLUMN_NAME=UID_CODE" + cFields);
			Assert.Equal("", Messages(cPage));
			Assert.Equal("VIEW", Field(cPage, "ZZVIEW_STATUS_CODE"));
			// After a successful save the new DARK row appears in the list.
			Assert.Matches("<tr class=\"pointer\"><td>.*?</td><td>DARK</td>", cPage);

			// CreateAt resets the data, so the same insert would succeed again. The trigger aborts
			// it instead, and the test checks that the error surfaces while the form stays in
			// ADDNEW.
			ZZDatabase.CreateAt(ZZGeneral.DbName(), "CREATE TRIGGER ZZFULL BEFORE INSERT ON ZNTHEMEM BEGIN SELECT RAISE(ABORT, 'disk is full'); END");
			cPage = Request(ZZADMIN + "ZZEventArgs=SAVE&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW&Txt_ZNTHEMEM_COLUMN_NAME=UID_CODE" + cFields);
			Assert.Contains("disk is full", Messages(cPage));
			Assert.Equal("ADDNEW", Field(cPage, "ZZVIEW_STATUS_CODE"));
		}

		[Fact]
		public void APickedRowIsEditedAndSaved()
		{
			// Takes the ZZEventOpts that the list's button carries for the DEFAULT/UID02186A row,
			// so the pick-up uses the key exactly as the page encodes it.
			string cPK_DATA = Regex.Match(Request(ZZADMIN), "ZZEventOpts=([^\"]*)\">[^<]*</button></td><td>DEFAULT</td><td>UID02186A").Groups[1].Value;
			string cPage = Request(ZZADMIN + "ZZEventArgs=RETRIEVE;PICKUP&ZZEventStatus=VIEW&ZZEventOpts=" + cPK_DATA);
			Assert.Equal("ZNTHEMEH", Field(cPage, "Txt_ZNTHEMEM_TABLE_NAME"));

			// ZZPanels from the previous page is sent back. It is URL-encoded because it goes into
			// a query string again.
			cPage = Request(ZZADMIN + "ZZEventArgs=RETRIEVE;ACTIVETAB&ZZEventStatus=UPDATE&ZZPanels=" + HttpUtility.UrlEncode(Field(cPage, "ZZPanels")));
			Assert.Equal("UPDATE", Field(cPage, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("30", Field(cPage, "Txt_ZNTHEMEM_COLUMN_W"));

			cPage = Request(ZZADMIN + "ZZEventArgs=SAVE&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=UPDATE&Txt_ZNTHEMEM_COLUMN_W=44&Txt_ZNTHEMEM_COLUMN_COLS=2&Txt_ZNTHEMEM_COLUMN_ROWS=1" + ZZKEYS);
			Assert.Equal("VIEW", Field(cPage, "ZZVIEW_STATUS_CODE"));
			Assert.Contains("<td>44</td>", cPage);
			Assert.Contains("<th>Changed by</th><td colspan=\"1\"><span>ADMIN</span>", cPage);
		}

		[Fact]
		public void DeleteShowsTheNextRecord()
		{
			// Deleting DEFAULT/UID02186A leaves UID02187A as the record shown.
			string cPage = Request(ZZADMIN + "ZZEventArgs=DELETE&ZZEventStatus=VIEW" + ZZKEYS);
			Assert.Equal("UID02187A", Field(cPage, "Txt_ZNTHEMEM_UID_CODE"));
			Assert.DoesNotContain("<td>UID02186A</td>", cPage);
		}

		[Fact]
		public void AUserDefinedEventSetsTheStatus()
		{
			string cPage = Request(ZZADMIN + "ZZEventArgs=USERDEF;PRINT;LAYOUT&ZZEventStatus=UPDATE" + ZZKEYS);
			Assert.Equal("", Messages(cPage));
			Assert.Equal("UPDATE", Field(cPage, "ZZVIEW_STATUS_CODE"));
		}

		[Fact]
		public void LookupShowsTheFirstMatchAndFiltersTheList()
		{
			string cPage = Request(ZZADMIN + "ZZEventArgs=RETRIEVE;LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Lookup=UPRG");
			Assert.Equal("UID02187A", Field(cPage, "Txt_ZNTHEMEM_UID_CODE"));
			// "%3b" is the encoded ";" in pick-up links. One match means the lookup on "UPRG" left
			// a single row in the list.
			Assert.Single(Regex.Matches(cPage, "RETRIEVE%3bPICKUP"));
		}
	}
}
