// Stand-in for the maker's platform library Ixlelin.Framework.UI, written from its callers in this program.
// It renders plain HTML that works without script: one form posted back to the page, whose buttons name
// their event in the query of their formaction (ZZEventArgs, ZZEventStatus, ZZEventStage, ZZEventOpts).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	public class AComponent
	{
		private string _Name = "";
		private string _Text = "";
		private string _Caption = "";
		private string _OnBlurEvents = "";
		private int _Length = 0;
		private int _Height = 0;
		private int _Decimal_Point = 0;
		private string _STATUS_CODE = "";
		private bool _Compulsory = false;
		private int _COLSPAN = 1;
		private int _ROWSPAN = 1;
		private int _Index = 0;
		private bool _NEW_LINE = false;
		private bool _NEW_CELL = false;
		private bool _LINE_REVEAL = false;
		private string _UGET_CODE = "";
		private StreamContext _Trans;
		private string _DbName = "";
		private string _ZZLiveBlock = "";
		private string _LOGON_LANG = "";
		private string _VIEW_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";

		public string Name { get { return _Name; } set { _Name = value; } }
		public virtual string Text { get { return _Text; } set { _Text = value == null ? "" : value; } }
		public string Caption { get { return _Caption; } set { _Caption = value; } }
		public string OnBlurEvents { get { return _OnBlurEvents; } set { _OnBlurEvents = value; } }
		public int Length { get { return _Length; } set { _Length = value; } }
		public int Height { get { return _Height; } set { _Height = value; } }
		public int Decimal_Point { get { return _Decimal_Point; } set { _Decimal_Point = value; } }
		public string STATUS_CODE { get { return _STATUS_CODE; } set { _STATUS_CODE = value; } }
		public bool Compulsory { get { return _Compulsory; } set { _Compulsory = value; } }
		public int COLSPAN { get { return _COLSPAN; } set { _COLSPAN = value; } }
		public int ROWSPAN { get { return _ROWSPAN; } set { _ROWSPAN = value; } }
		public int Index { get { return _Index; } set { _Index = value; } }
		public bool NEW_LINE { get { return _NEW_LINE; } set { _NEW_LINE = value; } }
		public bool NEW_CELL { get { return _NEW_CELL; } set { _NEW_CELL = value; } }
		public bool LINE_REVEAL { get { return _LINE_REVEAL; } set { _LINE_REVEAL = value; } }
		public string UGET_CODE { get { return _UGET_CODE; } set { _UGET_CODE = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		public string DbName { get { return _DbName; } set { _DbName = value; } }
		public string ZZLiveBlock { get { return _ZZLiveBlock; } set { _ZZLiveBlock = value; } }
		public string LOGON_LANG { get { return _LOGON_LANG; } set { _LOGON_LANG = value; } }
		public string VIEW_STATUS_CODE { get { return _VIEW_STATUS_CODE; } set { _VIEW_STATUS_CODE = value; } }
		public string VIEW_STAGEU_CODE { get { return _VIEW_STAGEU_CODE; } set { _VIEW_STAGEU_CODE = value; } }

		// whether the ',' listed statuses hold this one (an empty view status is VIEW)
		protected static bool IsStatus(string cList, string cStatus)
		{
			return ("," + cList.Replace(';', ',') + ",").Contains("," + (cStatus == "" ? "VIEW" : cStatus) + ",");
		}
		protected bool Editable { get { return IsStatus(_STATUS_CODE, _VIEW_STATUS_CODE); } }
		internal bool Hidden { get { return IsStatus(_STATUS_CODE, "HIDDEN"); } }

		// takes its posted value
		public virtual void OnInit(HttpContext objHttpContext)
		{
			string cValue = _Name == "" ? null : objHttpContext.Request[_Name];
			if(cValue != null) { Text = cValue; }
		}
		public virtual void Process() { }
		public virtual void Render(HtmlTextWriter objTextWriter) { RenderInput(objTextWriter, ""); }
		protected void RenderInput(HtmlTextWriter objTextWriter, string cAttributes)
		{
			objTextWriter.Write("<input type=\"text\" name=\"{0}\" value=\"{1}\" size=\"{2}\"{3}{4}>", Attr(_Name), Attr(Text), Math.Max(_Length, 4), Editable ? "" : " readonly", cAttributes);
		}
		internal void RenderHidden(HtmlTextWriter objTextWriter, string cName, string cValue)
		{
			objTextWriter.Write("<input type=\"hidden\" name=\"{0}\" value=\"{1}\">", Attr(cName), Attr(cValue));
		}

		protected static string Attr(string cText) { return HttpUtility.HtmlAttributeEncode(cText); }
		protected static string Html(string cText) { return HttpUtility.HtmlEncode(cText); }

		// a submit button that posts the event named in its formaction; in the form ZZBlank it posts no field
		internal static string EventButton(string cCaption, string cArgs, string cStatus, string cStage, string cOpts, bool bBlank)
		{
			string cQuery = "?ZZEventArgs=" + HttpUtility.UrlEncode(cArgs) + "&ZZEventStatus=" + HttpUtility.UrlEncode(cStatus)
				+ "&ZZEventStage=" + HttpUtility.UrlEncode(cStage) + (cOpts != "" ? "&ZZEventOpts=" + HttpUtility.UrlEncode(cOpts) : "");
			return "<button type=\"submit\" formaction=\"" + Attr(cQuery) + "\"" + (bBlank ? " form=\"ZZBlank\"" : "") + ">" + Html(cCaption) + "</button>";
		}
	}

	public class WebTextBox: AComponent
	{
		private WebBrowser _Browser;
		public WebBrowser Browser { get { return _Browser; } set { _Browser = value; } }

		public override void Render(HtmlTextWriter objTextWriter)
		{
			if(_Browser == null || !Editable) { base.Render(objTextWriter); return; }
			RenderInput(objTextWriter, " list=\"" + Attr(Name) + "_List\"");
			((AComponent)_Browser).Name = Name + "_List";
			((AComponent)_Browser).Trans = Trans;
			_Browser.Render(objTextWriter);
		}
	}

	// the values of ACTIVE_FIELD ("TABLE.COLUMN") to pick from, as the datalist of the box it serves
	public class WebBrowser: AComponent
	{
		private string _Data_Viewer = "";
		private string _ACTIVE_FIELD = "";
		public string Data_Viewer { get { return _Data_Viewer; } set { _Data_Viewer = value; } }
		public string ACTIVE_FIELD { get { return _ACTIVE_FIELD; } set { _ACTIVE_FIELD = value; } }

		public override void Render(HtmlTextWriter objTextWriter)
		{
			string[] cField = _ACTIVE_FIELD.Split('.');
			objTextWriter.Write("<datalist id=\"{0}\">", Attr(Name));
			foreach(VContexts objRow in Trans.Rows("SELECT DISTINCT " + cField[1] + " AS V FROM " + cField[0] + " ORDER BY 1"))
			{
				objTextWriter.Write("<option value=\"{0}\">", Attr(objRow.getValue("V")));
			}
			objTextWriter.Write("</datalist>");
		}
	}

	public class WebDigitBox: AComponent { }
	public class WebFloatBox: AComponent { }
	public class WebDateBox: AComponent { }
	public class WebHideBox: AComponent
	{
		public override void Render(HtmlTextWriter objTextWriter) { RenderHidden(objTextWriter, Name, Text); }
	}
	public class WebCaption: AComponent
	{
		public override void OnInit(HttpContext objHttpContext) { }
		public override void Render(HtmlTextWriter objTextWriter) { objTextWriter.Write("<span>{0}</span>", Html(Text)); }
	}
	public class WebCheckBox: AComponent
	{
		public override void Render(HtmlTextWriter objTextWriter)
		{
			bool bChecked = new XConvert().ToBoolean(Text);
			if(!Editable) { RenderHidden(objTextWriter, Name, bChecked ? "true" : "false"); }
			objTextWriter.Write("<input type=\"checkbox\" name=\"{0}\" value=\"true\"{1}{2}>", Editable ? Attr(Name) : "", bChecked ? " checked" : "", Editable ? "" : " disabled");
		}
	}

	// the status of the page, posted back in hidden fields
	public class XStatus: AComponent
	{
		private static readonly string[] ZZKEPT = { "ZZLiveBlock", "LOGON_LANG", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "IsPostBack" };
		private static readonly string[] ZZEVENT = { "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts" };
		private VContexts _Values = new VContexts();
		public string this[string cName] { get { return _Values[cName]; } set { _Values[cName] = value; } }

		public override void OnInit(HttpContext objHttpContext)
		{
			foreach(string cName in ZZKEPT.Concat(ZZEVENT)) { _Values[cName] = objHttpContext.Request[cName] ?? ""; }
		}
		public override void Render(HtmlTextWriter objTextWriter)
		{
			_Values["IsPostBack"] = "1";
			foreach(string cName in ZZKEPT) { RenderHidden(objTextWriter, cName, _Values[cName]); }
		}
	}

	// values kept by panel and key between requests, in the hidden field ZZPanels; and the tabs of the screen
	public class WebPanels
	{
		private VContexts _Values = new VContexts();
		private List<VContexts> _Tabs = new List<VContexts>();
		public List<VContexts> Tabs { get { return _Tabs; } set { _Tabs = value; } }
		public string this[string cPanel, string cKey] { get { return _Values[cPanel + "." + cKey]; } set { _Values[cPanel + "." + cKey] = value; } }
		public void setValue(string cPanel, string cKey, VContexts objValues) { this[cPanel, cKey] = Pack(objValues); }
		public VContexts getVContexts(string cPanel, string cKey) { return Unpack(this[cPanel, cKey]); }

		public void OnInit(HttpContext objHttpContext) { _Values = Unpack(objHttpContext.Request["ZZPanels"]); }
		public void Render(HtmlTextWriter objTextWriter) { new AComponent().RenderHidden(objTextWriter, "ZZPanels", Pack(_Values)); }

		private static string Pack(VContexts objValues)
		{
			return string.Join("|", objValues.Keys.Select(cKey => ZZGeneral.Base64Encoder(cKey + "=" + objValues[cKey])).ToArray());
		}
		private static VContexts Unpack(string cText)
		{
			Spliter objSpliter = new Spliter(cText);
			objSpliter.DecodeBase64 = true;
			objSpliter.Split();
			return objSpliter.Values;
		}
	}

	// the toolbar: the buttons whose STATUS_CODE holds the view status
	public class WebBTNS: AComponent
	{
		private List<VContexts> _BTNS;
		public List<VContexts> BTNS { get { return _BTNS; } set { _BTNS = value; } }

		public override void Render(HtmlTextWriter objTextWriter)
		{
			foreach(VContexts objButton in _BTNS ?? new List<VContexts>())
			{
				if(!IsStatus(objButton.getValue("STATUS_CODE"), VIEW_STATUS_CODE)) { continue; }
				objTextWriter.Write(EventButton(objButton.getValue("BTN_NAME"), objButton.getValue("EVENT_ARGS"), objButton.getValue("EVENT_STATUS"), VIEW_STAGEU_CODE, "", objButton.getBoolean("BLANK_FORM")));
			}
		}
	}

	public class WebOption: AComponent
	{
		private List<string[]> _Options = new List<string[]>();
		public void Add(string cKey, string cCaption) { _Options.Add(new string[] { cKey, cCaption }); }
		// the chosen key; the first one when none was chosen
		public override string Text { get { return base.Text == "" && _Options.Count > 0 ? _Options[0][0] : base.Text; } set { base.Text = value; } }

		public override void Render(HtmlTextWriter objTextWriter)
		{
			if(Hidden) { RenderHidden(objTextWriter, Name, Text); return; }
			objTextWriter.Write("<select name=\"{0}\">", Attr(Name));
			foreach(string[] cOption in _Options)
			{
				objTextWriter.Write("<option value=\"{0}\"{1}>{2}</option>", Attr(cOption[0]), cOption[0] == Text ? " selected" : "", Html(cOption[1]));
			}
			objTextWriter.Write("</select>");
		}
	}

	public class WebLookup: AComponent
	{
		private WebOption _XWebOption = new WebOption();
		public WebLookup() { Name = "Txt_Quick_Lookup"; }
		public WebOption XWebOption { get { return _XWebOption; } set { _XWebOption = value; } }

		public override void OnInit(HttpContext objHttpContext)
		{
			base.OnInit(objHttpContext);
			_XWebOption.OnInit(objHttpContext);
		}
		public override void Render(HtmlTextWriter objTextWriter)
		{
			_XWebOption.Render(objTextWriter);
			objTextWriter.Write("<input type=\"text\" name=\"{0}\" value=\"{1}\">", Attr(Name), Attr(Text));
			objTextWriter.Write(EventButton("Lookup", "RETRIEVE;LOOKUP", "VIEW", VIEW_STAGEU_CODE, "", false));
		}
	}

	// the list: the rows of USQL_CODE's query, PageSize a page, each picking its record
	public class WebCellsPanel: AComponent
	{
		private string _ZZMUKI_EDITION = "";
		private string _UID_CODE = "";
		private string _USQL_CODE = "";
		private bool _IsRender = false;
		private int _PageSize = 15;
		private bool _WxfLook_Up = false;
		private VContexts _VIEW_STATUS = new VContexts();
		private string _ZZEventArgs = "";
		private string _Pointer_Value = "";
		private List<string[]> _XWhereClauses = new List<string[]>();
		private Wxf _Wxf = new Wxf();
		private bool _More = false;

		public string ZZMUKI_EDITION { get { return _ZZMUKI_EDITION; } set { _ZZMUKI_EDITION = value; } }
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		public string USQL_CODE { get { return _USQL_CODE; } set { _USQL_CODE = value; } }
		public bool IsRender { get { return _IsRender; } set { _IsRender = value; } }
		public int PageSize { get { return _PageSize; } set { _PageSize = value; } }
		public bool WxfLook_Up { get { return _WxfLook_Up; } set { _WxfLook_Up = value; } }
		// its page
		public VContexts VIEW_STATUS { get { return _VIEW_STATUS; } set { _VIEW_STATUS = value; } }
		public string ZZEventArgs { get { return _ZZEventArgs; } set { _ZZEventArgs = value; } }
		// the PK data of the record shown: its row is marked
		public string Pointer_Value { get { return _Pointer_Value; } set { _Pointer_Value = value; } }
		public void AddXWhereClause(string cType, string cColumns, string cValue) { _XWhereClauses.Add(new string[] { cType, cColumns, cValue }); }
		private int Page { get { return Math.Max(1, _VIEW_STATUS.getInteger("PAGE")); } }

		public override void OnInit(HttpContext objHttpContext)
		{
			_VIEW_STATUS["PAGE"] = objHttpContext.Request[Name + "_GOTO"] ?? objHttpContext.Request[Name + "_PAGE"] ?? "1";
		}

		public override void Process()
		{
			if(!_IsRender) { return; }
			ZZSQLStatement objSQL = new ZZSQLStatement();
			objSQL.Trans = Trans;
			objSQL.UID_CODE = _UID_CODE;
			objSQL.Process(_USQL_CODE);
			ZZQLite objQLite = objSQL.oZZQLite;
			foreach(string[] cClause in _XWhereClauses) { objQLite.AddXWhereClause(cClause[0], cClause[1], cClause[2]); }
			objQLite.Make();

			ZZCOLUMN objColumn = new ZZCOLUMN();
			objColumn.Trans = Trans;
			List<bool> bKeys = new List<bool>();
			_Wxf = new Wxf();
			_Wxf.XDeclareStart();
			foreach(AttributeMapping objMapping in objQLite.AttributeMappings)
			{
				_Wxf.XDeclare(objMapping);
				objColumn.getDefault(objMapping.TableName, objMapping.ColumnName);
				bKeys.Add(objColumn.PK_COLUMN_BIT);
			}
			_Wxf.XDeclareFinal();

			int iSkip = (Page - 1) * _PageSize;
			QueryRows objRows = new QueryRows(Trans);
			objRows.CommandText = objQLite.SQLStatement;
			objRows.Top = iSkip + _PageSize + 1;
			objRows.Open();
			int iRow = 0;
			for(; !objRows.EOF; objRows.MoveNext(), iRow++)
			{
				if(iRow < iSkip || iRow >= iSkip + _PageSize) { continue; }
				List<string> cPK = new List<string>();
				_Wxf.AddNew();
				for(int i = 0; i < objQLite.AttributeMappings.Count; i++)
				{
					AttributeMapping objMapping = objQLite.AttributeMappings[i];
					_Wxf[objMapping.Name] = objRows[i];
					if(bKeys[i]) { cPK.Add(ZZGeneral.Base64Encoder(objMapping.ColumnName + "=" + objRows[i])); }
				}
				_Wxf.PK_DATA = string.Join("|", cPK.ToArray());
				_Wxf.Update();
			}
			objRows.Close();
			_More = iRow > iSkip + _PageSize;
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			ZZCaptions objCaptions = new ZZCaptions();
			objCaptions.DbName = DbName;
			objCaptions.LoadCaption();
			objTextWriter.Write("<table class=\"list\"><tr><th></th>");
			foreach(AttributeMapping objMapping in _Wxf.Columns) { objTextWriter.Write("<th>{0}</th>", Html(objCaptions.Caption(_UID_CODE, "lbl_" + objMapping.ColumnName))); }
			objTextWriter.Write("</tr>");
			foreach(VContexts objRow in _Wxf.Rows)
			{
				bool bPointer = objRow.getValue("PK_DATA") == _Pointer_Value;
				objTextWriter.Write("<tr{0}><td>{1}</td>", bPointer ? " class=\"pointer\"" : "", EventButton(bPointer ? "\u25B6" : "\u203A", "RETRIEVE;PICKUP", "VIEW", VIEW_STAGEU_CODE, objRow.getValue("PK_DATA"), false));
				foreach(AttributeMapping objMapping in _Wxf.Columns) { objTextWriter.Write("<td>{0}</td>", Html(objRow.getValue(objMapping.Name))); }
				objTextWriter.Write("</tr>");
			}
			objTextWriter.Write("</table><div class=\"pages\">");
			RenderHidden(objTextWriter, Name + "_PAGE", Page.ToString());
			if(Page > 1) { objTextWriter.Write("<button type=\"submit\" name=\"{0}_GOTO\" value=\"{1}\">&lt;</button>", Attr(Name), Page - 1); }
			objTextWriter.Write(" {0} ", Page);
			if(_More) { objTextWriter.Write("<button type=\"submit\" name=\"{0}_GOTO\" value=\"{1}\">&gt;</button>", Attr(Name), Page + 1); }
			objTextWriter.Write("</div>");
		}
	}

	// the fields of the screen, by Index, a row from each NEW_LINE; then the security and audit captions
	public class XForm: AComponent
	{
		private string _UID_CODE = "";
		private List<AComponent> _Objects = new List<AComponent>();
		private List<AComponent> _AuthObjects = new List<AComponent>();
		private List<VContexts> _Depends = new List<VContexts>();
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		public void AddObject(AComponent objComponent) { _Objects.Add(objComponent); }
		public void AuthObject(AComponent objComponent) { _AuthObjects.Add(objComponent); }
		public void AddXDepend(List<VContexts> objDepends) { _Depends.AddRange(objDepends); }

		public override void OnInit(HttpContext objHttpContext)
		{
			foreach(AComponent objComponent in _Objects) { objComponent.OnInit(objHttpContext); }
		}
		public override void Render(HtmlTextWriter objTextWriter)
		{
			RenderTable(objTextWriter, "form", _Objects.OrderBy(objComponent => objComponent.Index));
			RenderTable(objTextWriter, "auth", _AuthObjects);
		}
		private void RenderTable(HtmlTextWriter objTextWriter, string cClass, IEnumerable<AComponent> objComponents)
		{
			objTextWriter.Write("<table class=\"{0}\"><tr>", cClass);
			bool bFirst = true;
			foreach(AComponent objComponent in objComponents)
			{
				objComponent.Trans = Trans;
				objComponent.VIEW_STATUS_CODE = VIEW_STATUS_CODE;
				if(objComponent.Hidden) { RenderHidden(objTextWriter, objComponent.Name, objComponent.Text); continue; }
				if(objComponent.NEW_LINE && !bFirst) { objTextWriter.Write("</tr><tr>"); }
				bFirst = false;
				objTextWriter.Write("<th>{0}{1}</th><td colspan=\"{2}\">", Html(objComponent.Caption), objComponent.Compulsory ? " *" : "", objComponent.COLSPAN);
				objComponent.Render(objTextWriter);
				objTextWriter.Write("</td>");
			}
			objTextWriter.Write("</tr></table>");
		}
	}

	// the page: status, tabs, toolbar, messages, lookup, fields and list in one form
	public class Window: AComponent
	{
		private const string ZZSTYLE = "body{font-family:sans-serif}table{border-collapse:collapse}th{text-align:left;padding:2px 6px}"
			+ ".list td,.list th{border:1px solid #ccc;padding:2px 6px}.pointer{background:#ffd}.messages{color:#b00}.toolbar,.tabs,.lookup{margin:6px 0}input[readonly]{background:#eee}";
		private WebPanels _Panels = new WebPanels();
		private AComponent _LookUp;
		private AComponent _WebForm;
		private AComponent _WxfPanel;
		private WebBTNS _ToolBar = new WebBTNS();
		private XStatus _WindowsStatus = new XStatus();
		private string _UID_CODE = "";
		private string _Template = "";
		private List<LogisticException> _Exceptions = new List<LogisticException>();

		public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
		public void AddLookUp(AComponent objComponent) { _LookUp = objComponent; }
		public void AddWebForm(AComponent objComponent) { _WebForm = objComponent; }
		public void AddWxfPanel(AComponent objComponent) { _WxfPanel = objComponent; }
		public void AddToolBar(WebBTNS objToolBar) { _ToolBar = objToolBar; }
		public XStatus WindowsStatus { get { return _WindowsStatus; } set { _WindowsStatus = value; } }
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		public string Template { get { return _Template; } set { _Template = value; } }
		public List<LogisticException> Exceptions { get { return _Exceptions; } set { _Exceptions = value; } }

		public override void OnInit(HttpContext objHttpContext)
		{
			_Panels.OnInit(objHttpContext);
			foreach(AComponent objComponent in new AComponent[] { _LookUp, _WebForm, _WxfPanel })
			{
				if(objComponent != null) { objComponent.OnInit(objHttpContext); }
			}
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			ZZCaptions objCaptions = new ZZCaptions();
			objCaptions.DbName = DbName;
			objCaptions.LoadCaption();
			string cTitle = Html(objCaptions.Caption(_UID_CODE, "lbl_" + _UID_CODE));
			objTextWriter.Write("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>{0}</title><style>{1}</style></head><body><h1>{0}</h1>", cTitle, ZZSTYLE);
			objTextWriter.Write("<form id=\"ZZForm\" method=\"post\" action=\"?\">");
			_WindowsStatus.Render(objTextWriter);
			_Panels.Render(objTextWriter);
			objTextWriter.Write("<div class=\"tabs\">");
			foreach(VContexts objTab in _Panels.Tabs) { objTextWriter.Write(EventButton(objTab.getValue("TAB_NAME"), "RETRIEVE;ACTIVETAB", VIEW_STATUS_CODE, VIEW_STAGEU_CODE, "", false)); }
			objTextWriter.Write("</div><div class=\"toolbar\">");
			_ToolBar.VIEW_STATUS_CODE = VIEW_STATUS_CODE;
			_ToolBar.VIEW_STAGEU_CODE = VIEW_STAGEU_CODE;
			_ToolBar.Render(objTextWriter);
			objTextWriter.Write("</div><ul class=\"messages\">");
			foreach(LogisticException objException in _Exceptions)
			{
				objTextWriter.Write("<li>{0} {1} {2}</li>", Html(objCaptions.Caption(_UID_CODE, "lbl_" + objException.Name)), Html(objCaptions.Caption("ZZMSG", objException.Logistic)), Html(objException.Refx));
			}
			objTextWriter.Write("</ul><div class=\"lookup\">");
			if(_LookUp != null) { _LookUp.Render(objTextWriter); }
			objTextWriter.Write("</div>");
			_WebForm.Trans = Trans;
			_WebForm.VIEW_STATUS_CODE = VIEW_STATUS_CODE;
			_WebForm.Render(objTextWriter);
			if(_WxfPanel != null) { _WxfPanel.Render(objTextWriter); }
			objTextWriter.Write("</form><form id=\"ZZBlank\" method=\"post\" action=\"?\">");
			_WindowsStatus.Render(objTextWriter);
			objTextWriter.Write("</form></body></html>");
		}
	}
}
