/*
 * Builds and renders one web screen: an entry form for records keyed by theme code, UID code,
 * table name and column name, plus a paged grid of the same records with a search lookup. OnInit
 * must run first, because it reads the page status store, opens the shared StreamContext, creates
 * the panels and controls, and adds them to the window that the other methods use. setValue copies
 * control text into the entity and getValue copies the entity back to the controls and panel keys;
 * callers can replace the entity and the lookup text between these calls. Render then builds the
 * toolbar, turns the chosen lookup option and search text into a grid filter, and writes the whole
 * window.
 */
using System;
using System.Web;
using System.Collections.Generic;

using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Dot.StreamObject;

namespace Ixlelin.UserPanel {
    /// <summary>
    /// Holds the controls, entity and request context for one page request. Fields are filled step
    /// by step in OnInit, so none of the methods below should be called before it.
    /// </summary>
    public class UID02185AV {
        /// <summary>
        /// Source tag passed to ZZTrace in OnInit and Render.
        /// </summary>
        private const string ZFILE_NAME = "UID02185AV";
        /// <summary>
        /// Handed to the grid panel as ZZMUKI_EDITION in OnInit.
        /// </summary>
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Created in OnInit; until then it is null. It receives every field control.
        /// </summary>
        private XForm oXForm;
        /// <summary>
        /// Created in OnInit from DbName and then shared with the converter, permission checker,
        /// lookup, toolbars, grid and window, so they all work through one context.
        /// </summary>
        private StreamContext Trans;
        /// <summary>
        /// This first instance is replaced in OnInit by the panels that dbTab creates. getValue
        /// then writes the record keys into those panels.
        /// </summary>
        private WebPanels objWebPanels = new WebPanels();
        private XEventArgs objXEventArgs = new XEventArgs();
        /// <summary>
        /// Gets Trans in OnInit. Its AccessRight answer decides whether the security and audit
        /// captions are added to the form.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();

        /// <summary>
        /// Page status store, initialised in OnInit. It supplies IsPostBack, the event values and
        /// the view codes, and Render writes the view codes back into it.
        /// </summary>
        private XStatus _STATUS_DATA = new XStatus();
        /// <summary>
        /// Search box. Its Text is the value that Render matches against the field selected in
        /// _WebOption.
        /// </summary>
        private WebLookup _WebLookup = new WebLookup();
        /// <summary>
        /// List of searchable fields whose values are "table.column" names, or
        /// "ZZLOOKUP_ANY_COLUMN" when that setting is on.
        /// </summary>
        private WebOption _WebOption = new WebOption();
        /// <summary>
        /// Every custom-field component built in OnInit is added here as well as to the form.
        /// </summary>
        private List<AComponent> _ZZCDFElect = new List<AComponent>();

        private Window oWindow = new Window();
        private WebBTNS objWebBTNS = new WebBTNS();
        private WebCellsPanel _WebCellsPanel = new WebCellsPanel();

        /// <summary>
        /// Passed to the window in Render so that it can render them with the page.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        private string _ATVT_CODE = "";
        private string UID_CODE = "UID02185A";
        private string _DbName = "";
        /// <summary>
        /// Starts as "NONE". The toolbars in Render take their status from the entity's
        /// DATA_STATUS_CODE, not from this field.
        /// </summary>
        private string _DATA_STATUS_CODE = "NONE";

        private string _LOGON_LANG = "";
        private string _ZZLiveBlock = "";
        private string _ZZEventOpts = "";
        private string _ZZVIEW_STATUS_CODE = "";
        private string _ZZVIEW_STAGEU_CODE = "";
        private string _ZZEventStatus = "";
        private string _ZZEventStage = "";
        private string _ZZEventArgs = "";
        private string _ZZLOGON_ID = "";

        /// <summary>
        /// Converter used for text-to-value conversion. OnInit gives it the live block and Trans.
        /// </summary>
        private XConvert _Convert = new XConvert();
        private ZZCaptions _Captions = new ZZCaptions();
		/// <summary>
		/// Record being edited. setValue fills it, getValue reads it, and Render uses its
		/// DATA_STATUS_CODE and PK_DATA. It can be swapped through Entity.
		/// </summary>
		private UID02185AE _UID02185AEntity = new UID02185AE();

		/// <summary>
		/// The four key text boxes (theme, UID, table, column) are the only controls that setValue
		/// lets a request value override.
		/// </summary>
		private WebTextBox           objZNTHEMEM_THEME_CODE = new WebTextBox();
		private WebTextBox           objZNTHEMEM_UID_CODE = new WebTextBox();
		/// <summary>
		/// Pick-list browser attached to the UID code box in OnInit.
		/// </summary>
		private WebBrowser           objZNTHEMEM_UID_CODEBrw = new WebBrowser();
		/// <summary>
		/// The six security captions, the right, the audit captions and the stage caption are
		/// display-only. They are placed on the form only when AccessRight passes, although
		/// getValue still sets their text.
		/// </summary>
		private WebCaption           objZNTHEMEM_USECURITY_CODE1 = new WebCaption();
		private WebCaption           objZNTHEMEM_USECURITY_CODE2 = new WebCaption();
		private WebCaption           objZNTHEMEM_USECURITY_CODE3 = new WebCaption();
		private WebCaption           objZNTHEMEM_USECURITY_CODE4 = new WebCaption();
		private WebCaption           objZNTHEMEM_USECURITY_CODE5 = new WebCaption();
		private WebCaption           objZNTHEMEM_USECURITY_CODE6 = new WebCaption();
		private WebTextBox           objZNTHEMEM_TABLE_NAME = new WebTextBox();
		private WebTextBox           objZNTHEMEM_COLUMN_NAME = new WebTextBox();
		/// <summary>
		/// The digit boxes' text is converted with ToInt in setValue and back with ToString in
		/// getValue.
		/// </summary>
		private WebDigitBox          objZNTHEMEM_ORDINAL = new WebDigitBox();
		private WebCheckBox          objZNTHEMEM_COLUMN_NROW = new WebCheckBox();
		private WebDigitBox          objZNTHEMEM_COLUMN_W = new WebDigitBox();
		private WebDigitBox          objZNTHEMEM_COLUMN_H = new WebDigitBox();
		private WebDigitBox          objZNTHEMEM_COLUMN_COLS = new WebDigitBox();
		private WebDigitBox          objZNTHEMEM_COLUMN_ROWS = new WebDigitBox();
		private WebCaption           objZNTHEMEM_USECURITY_RIGHT = new WebCaption();
		private WebCaption           objZNTHEMEM_UZADD_DATE = new WebCaption();
		private WebCaption           objZNTHEMEM_UZADD_USER = new WebCaption();
		private WebCaption           objZNTHEMEM_UZCHG_DATE = new WebCaption();
		private WebCaption           objZNTHEMEM_UZCHG_USER = new WebCaption();
		private WebCaption           objZNTHEMEM_USTAGE_CODE = new WebCaption();
		/// <summary>
		/// Added to the form with STATUS_CODE "HIDDEN". Its Index of 102002 puts it just after the
		/// theme code at 102000.
		/// </summary>
		private WebHideBox           objDATA_VFS_UXDIR_CODE = new WebHideBox();
		/// <summary>
		/// Shows the fixed text "UID02185A". It is added whatever AccessRight returns.
		/// </summary>
		private WebCaption           objZNTHEMEM_XUID_CODE = new WebCaption();

		/// <summary>
		/// Does nothing; all setup happens in OnInit, which must run before the other methods.
		/// </summary>
		public UID02185AV() {
		} // End Constructor

		/// <summary>
		/// Copies the control text into the entity. Each key field takes the text box value first.
		/// On a first request (IsPostBack empty), a non-empty value from ZZGeneral.XRequest for
		/// "lnk_" plus the field name then replaces it. For example, with IsPostBack "" and
		/// lnk_ZNTHEMEM_TABLE_NAME "ABC", TABLE_NAME becomes "ABC" whatever the box holds.
		/// </summary>
		public void setValue() {
			_UID02185AEntity.THEME_CODE = _Convert.ToString(((AComponent)objZNTHEMEM_THEME_CODE).Text);
			// The override applies only when IsPostBack is the empty string. Any other value keeps
			// the typed text.
			if (_STATUS_DATA["IsPostBack"] == "") {
				if (ZZGeneral.XRequest("lnk_ZNTHEMEM_THEME_CODE") != "") {
					_UID02185AEntity.THEME_CODE  = ZZGeneral.XRequest("lnk_ZNTHEMEM_THEME_CODE");
				}
			}

			// Same text-then-override rule as THEME_CODE.
			_UID02185AEntity.UID_CODE = _Convert.ToString(((AComponent)objZNTHEMEM_UID_CODE).Text);
			if (_STATUS_DATA["IsPostBack"] == "") {
				if (ZZGeneral.XRequest("lnk_ZNTHEMEM_UID_CODE") != "") {
					_UID02185AEntity.UID_CODE  = ZZGeneral.XRequest("lnk_ZNTHEMEM_UID_CODE");
				}
			}

			// Same text-then-override rule, for the table name.
			_UID02185AEntity.TABLE_NAME = _Convert.ToString(((AComponent)objZNTHEMEM_TABLE_NAME).Text);
			if (_STATUS_DATA["IsPostBack"] == "") {
				if (ZZGeneral.XRequest("lnk_ZNTHEMEM_TABLE_NAME") != "") {
					_UID02185AEntity.TABLE_NAME  = ZZGeneral.XRequest("lnk_ZNTHEMEM_TABLE_NAME");
				}
			}

			// Same rule, for the last key field.
			_UID02185AEntity.COLUMN_NAME = _Convert.ToString(((AComponent)objZNTHEMEM_COLUMN_NAME).Text);
			if (_STATUS_DATA["IsPostBack"] == "") {
				if (ZZGeneral.XRequest("lnk_ZNTHEMEM_COLUMN_NAME") != "") {
					_UID02185AEntity.COLUMN_NAME  = ZZGeneral.XRequest("lnk_ZNTHEMEM_COLUMN_NAME");
				}
			}

			// The numeric and checkbox fields have no request override. They come only from
			// control text, through the converter.
			_UID02185AEntity.ORDINAL = _Convert.ToInt(((AComponent)objZNTHEMEM_ORDINAL).Text);
			// The checkbox's Text is parsed with ToBoolean. getValue writes it back with ToString,
			// so both conversions must agree on the text form.
			_UID02185AEntity.COLUMN_NROW = _Convert.ToBoolean(((AComponent)objZNTHEMEM_COLUMN_NROW).Text);
			_UID02185AEntity.COLUMN_W = _Convert.ToInt(((AComponent)objZNTHEMEM_COLUMN_W).Text);
			_UID02185AEntity.COLUMN_H = _Convert.ToInt(((AComponent)objZNTHEMEM_COLUMN_H).Text);
			_UID02185AEntity.COLUMN_COLS = _Convert.ToInt(((AComponent)objZNTHEMEM_COLUMN_COLS).Text);
			_UID02185AEntity.COLUMN_ROWS = _Convert.ToInt(((AComponent)objZNTHEMEM_COLUMN_ROWS).Text);
		} // End void setValue.

		/// <summary>
		/// Pushes the entity to the screen. The four keys go both into the panels under UID_CODE
		/// and into their text boxes, and the numeric fields are formatted with the converter. The
		/// security and audit captions get the entity strings directly, and USECURITY_RIGHT gets
		/// its ToString.
		/// </summary>
		public void getValue() {
			// Panel entries named with an X prefix carry the current record key. They go into
			// whichever panels objWebPanels holds, which after OnInit are the ones the window has.
			objWebPanels[UID_CODE, "XTHEME_CODE"] = _Convert.ToString(_UID02185AEntity.THEME_CODE);
			objWebPanels[UID_CODE, "XUID_CODE"] = _Convert.ToString(_UID02185AEntity.UID_CODE);
			objWebPanels[UID_CODE, "XTABLE_NAME"] = _Convert.ToString(_UID02185AEntity.TABLE_NAME);
			objWebPanels[UID_CODE, "XCOLUMN_NAME"] = _Convert.ToString(_UID02185AEntity.COLUMN_NAME);
			((AComponent)objZNTHEMEM_THEME_CODE).Text = _Convert.ToString(_UID02185AEntity.THEME_CODE);
			((AComponent)objZNTHEMEM_UID_CODE).Text = _Convert.ToString(_UID02185AEntity.UID_CODE);
			((AComponent)objZNTHEMEM_TABLE_NAME).Text = _Convert.ToString(_UID02185AEntity.TABLE_NAME);
			((AComponent)objZNTHEMEM_COLUMN_NAME).Text = _Convert.ToString(_UID02185AEntity.COLUMN_NAME);
			((AComponent)objZNTHEMEM_ORDINAL).Text = _Convert.ToString(_UID02185AEntity.ORDINAL);
			((AComponent)objZNTHEMEM_COLUMN_NROW).Text = _Convert.ToString(_UID02185AEntity.COLUMN_NROW);
			((AComponent)objZNTHEMEM_COLUMN_W).Text = _Convert.ToString(_UID02185AEntity.COLUMN_W);
			((AComponent)objZNTHEMEM_COLUMN_H).Text = _Convert.ToString(_UID02185AEntity.COLUMN_H);
			((AComponent)objZNTHEMEM_COLUMN_COLS).Text = _Convert.ToString(_UID02185AEntity.COLUMN_COLS);
			((AComponent)objZNTHEMEM_COLUMN_ROWS).Text = _Convert.ToString(_UID02185AEntity.COLUMN_ROWS);
			((AComponent)objZNTHEMEM_USECURITY_CODE1).Text = _UID02185AEntity.USECURITY_CODE1;
			((AComponent)objZNTHEMEM_USECURITY_CODE2).Text = _UID02185AEntity.USECURITY_CODE2;
			((AComponent)objZNTHEMEM_USECURITY_CODE3).Text = _UID02185AEntity.USECURITY_CODE3;
			((AComponent)objZNTHEMEM_USECURITY_CODE4).Text = _UID02185AEntity.USECURITY_CODE4;
			((AComponent)objZNTHEMEM_USECURITY_CODE5).Text = _UID02185AEntity.USECURITY_CODE5;
			((AComponent)objZNTHEMEM_USECURITY_CODE6).Text = _UID02185AEntity.USECURITY_CODE6;
			((AComponent)objZNTHEMEM_USECURITY_RIGHT).Text = _UID02185AEntity.USECURITY_RIGHT.ToString();
			((AComponent)objZNTHEMEM_UZADD_DATE).Text = _UID02185AEntity.UZADD_DATE;
			((AComponent)objZNTHEMEM_UZADD_USER).Text = _UID02185AEntity.UZADD_USER;
			((AComponent)objZNTHEMEM_UZCHG_DATE).Text = _UID02185AEntity.UZCHG_DATE;
			((AComponent)objZNTHEMEM_UZCHG_USER).Text = _UID02185AEntity.UZCHG_USER;
		} // End void getValue.

        /// <summary>
        /// Builds the page in a fixed order. First it reads status and session values and opens
        /// Trans. Then it creates panels, captions and the lookup options, adds the fixed fields in
        /// Index order, then the custom fields, then the permitted captions and dependencies. Last
        /// it sets up the grid and starts the window. Later steps depend on values set by earlier
        /// ones, such as DbName, Trans, ZZLOGON_ID and loaded captions.
        /// </summary>
        public void OnInit(HttpContext objHttpContext) {
			// Resets the screen code in case it was changed since construction; the panel keys and
			// captions below are all looked up by it.
			UID_CODE = "UID02185A";
			// DbName must be set here, because the StreamContext, the live management instance and
			// every DbName assignment below read it.
			DbName = ZZGeneral.DbName();
			((AComponent)_STATUS_DATA).OnInit(objHttpContext);

			// Registers the screen code and its query code in the status store under ZZXUID_CODE
			// and ZZUSQL_CODE.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02185A";

			// Copies the event and view values from the status store into properties. Render later
			// writes the two view codes back.
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];

			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

			// The single Trans for the request, created only after DbName is known.
			Trans = new StreamContext(DbName);
			// Debug trace of the live block name.
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);

			// Obtained through getInstance, and its DbName is set before the live block is read.
			XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
			objXLiveManagement.DbName = DbName;
			// The logon id read from the live block here is what AccessRight checks later in this
			// method.
			ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");

			// The status store's language wins, and the live block is consulted only when it is
			// empty.
			if (LOGON_LANG == "") {
				LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}

			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;

			_DocsPermission.Trans = Trans;

			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;

			// dbTab builds the panels for this screen through Trans. They replace the initial
			// objWebPanels so that the window and getValue share one set.
			dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			objdbTab.Create();

			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels(objWebPanels);

			((AComponent)oWindow).Trans = Trans;
			((AComponent)oWindow).ZZLiveBlock = ZZLiveBlock;
			((AComponent)oWindow).LOGON_LANG = LOGON_LANG;

			// Settings reader used below for the ZZLOOKUP_ANY_COLUMN flag.
			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;

			// Captions must be loaded before the first Caption call, which comes just below.
			_Captions.LoadCaption();

			((AComponent)_WebOption).Name = "Txt_Quick_Field";
			((AComponent)_WebOption).STATUS_CODE = "VIEW";
			((AComponent)_WebOption).VIEW_STATUS_CODE = "VIEW";

			// The setting defaults to "YES". When it is true, the "any column" option is added
			// first and the option control's STATUS_CODE and VIEW_STAGEU_CODE are set to "HIDDEN".
			bool bZZLOOKUP_ANY_COLUMN = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if (bZZLOOKUP_ANY_COLUMN) {
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				((AComponent)_WebOption).STATUS_CODE = "HIDDEN";
				((AComponent)_WebOption).VIEW_STAGEU_CODE = "HIDDEN";
			}

			// Option values are "table.column" names. Render passes the selected one straight into
			// the grid's where clause.
			_WebOption.Add("ZNTHEMEM.THEME_CODE", _Captions.Caption(UID_CODE, "lbl_THEME_CODE"));
			_WebOption.Add("ZNTHEMEM.UID_CODE", _Captions.Caption(UID_CODE, "lbl_UID_CODE"));
			_WebOption.Add("ZNTHEMEM.TABLE_NAME", _Captions.Caption(UID_CODE, "lbl_TABLE_NAME"));
			_WebOption.Add("ZNTHEMEM.COLUMN_NAME", _Captions.Caption(UID_CODE, "lbl_COLUMN_NAME"));


			((AComponent)_WebLookup).UGET_CODE = "QDD02185A";
			((AComponent)_WebLookup).Trans = Trans;
			((AComponent)_WebLookup).DbName = DbName;
			// The lookup shows these options and is added to the window so that it renders with
			// it.
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp((AComponent)_WebLookup);

			// Create Option
			XOption objXOption = new XOption();
			// Configured with the screen code and Trans.
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;

			// Processed only after all fields are added, and its Depends list is then given to the
			// form.
			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;

			// Processed after the fixed fields so that custom fields are appended to the form
			// after them.
			ZZCDF objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;

			// Form created here; every AddObject and AuthObject below targets it.
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			((AComponent)oXForm).DbName = DbName;

			((AComponent)objZNTHEMEM_THEME_CODE).Name = "Txt_ZNTHEMEM_THEME_CODE";
			((AComponent)objZNTHEMEM_THEME_CODE).OnBlurEvents = "";
			((AComponent)objZNTHEMEM_THEME_CODE).Length = 12;
			((AComponent)objZNTHEMEM_THEME_CODE).Height = 0;
			((AComponent)objZNTHEMEM_THEME_CODE).Decimal_Point = 0;
			((AComponent)objZNTHEMEM_THEME_CODE).STATUS_CODE = "ADDNEW";
			((AComponent)objZNTHEMEM_THEME_CODE).Compulsory = true;
			((AComponent)objZNTHEMEM_THEME_CODE).Caption = _Captions.Caption(UID_CODE, "lbl_THEME_CODE");
			((AComponent)objZNTHEMEM_THEME_CODE).COLSPAN = 4;
			((AComponent)objZNTHEMEM_THEME_CODE).ROWSPAN = 1;
			((AComponent)objZNTHEMEM_THEME_CODE).Index = 102000;
			((AComponent)objZNTHEMEM_THEME_CODE).NEW_LINE = true;
			((AComponent)objZNTHEMEM_THEME_CODE).NEW_CELL = true;
			((AComponent)objZNTHEMEM_THEME_CODE).LINE_REVEAL = false;
			// The key fields list STATUS_CODE "ADDNEW" only and are compulsory, while the layout
			// fields below list "ADDNEW,UPDATE". Index values step by 1000, from 102000 to 111000.
			oXForm.AddObject((AComponent)objZNTHEMEM_THEME_CODE);

			((AComponent)objZNTHEMEM_UID_CODE).Name = "Txt_ZNTHEMEM_UID_CODE";
			((AComponent)objZNTHEMEM_UID_CODE).OnBlurEvents = "";
			((AComponent)objZNTHEMEM_UID_CODE).Length = 12;
			((AComponent)objZNTHEMEM_UID_CODE).Height = 0;
			((AComponent)objZNTHEMEM_UID_CODE).Decimal_Point = 0;
			((AComponent)objZNTHEMEM_UID_CODE).STATUS_CODE = "ADDNEW";
			((AComponent)objZNTHEMEM_UID_CODE).Compulsory = true;
			((AComponent)objZNTHEMEM_UID_CODE).Caption = _Captions.Caption(UID_CODE, "lbl_UID_CODE");
			((AComponent)objZNTHEMEM_UID_CODE).COLSPAN = 4;
			((AComponent)objZNTHEMEM_UID_CODE).ROWSPAN = 1;
			((AComponent)objZNTHEMEM_UID_CODE).Index = 103000;
			((AComponent)objZNTHEMEM_UID_CODE).NEW_LINE = true;
			((AComponent)objZNTHEMEM_UID_CODE).NEW_CELL = true;
			((AComponent)objZNTHEMEM_UID_CODE).LINE_REVEAL = false;
			// Length 12 and compulsory, like the theme code.
			oXForm.AddObject((AComponent)objZNTHEMEM_UID_CODE);


			// Attaches the pick-list browser. Its active field is ZUPRGHDM.UID_CODE, and the
			// OnBlurEvents set just below replaces the empty value set above with a RefreshData
			// call for the same code.
			objZNTHEMEM_UID_CODE.Browser = objZNTHEMEM_UID_CODEBrw;
			objZNTHEMEM_UID_CODEBrw.UGET_CODE = "BXD20019A";

			objZNTHEMEM_UID_CODEBrw.Data_Viewer = "";
			objZNTHEMEM_UID_CODEBrw.ACTIVE_FIELD = "ZUPRGHDM.UID_CODE";

			((AComponent)objZNTHEMEM_UID_CODE).OnBlurEvents = "RefreshData('BXD20019A','XREF','Txt_ZNTHEMEM_UID_CODE');";
			((AComponent)objZNTHEMEM_UID_CODE).UGET_CODE = "BXD20019A";


			((AComponent)objZNTHEMEM_TABLE_NAME).Name = "Txt_ZNTHEMEM_TABLE_NAME";
			((AComponent)objZNTHEMEM_TABLE_NAME).OnBlurEvents = "";
			((AComponent)objZNTHEMEM_TABLE_NAME).Length = 10;
			((AComponent)objZNTHEMEM_TABLE_NAME).Height = 0;
			((AComponent)objZNTHEMEM_TABLE_NAME).Decimal_Point = 0;
			((AComponent)objZNTHEMEM_TABLE_NAME).STATUS_CODE = "ADDNEW";
			((AComponent)objZNTHEMEM_TABLE_NAME).Compulsory = true;
			((AComponent)objZNTHEMEM_TABLE_NAME).Caption = _Captions.Caption(UID_CODE, "lbl_TABLE_NAME");
			((AComponent)objZNTHEMEM_TABLE_NAME).COLSPAN = 4;
			((AComponent)objZNTHEMEM_TABLE_NAME).ROWSPAN = 1;
			((AComponent)objZNTHEMEM_TABLE_NAME).Index = 104000;
			((AComponent)objZNTHEMEM_TABLE_NAME).NEW_LINE = true;
			((AComponent)objZNTHEMEM_TABLE_NAME).NEW_CELL = true;
			((AComponent)objZNTHEMEM_TABLE_NAME).LINE_REVEAL = false;
			// The table name allows 10 characters and the column name 20.
			oXForm.AddObject((AComponent)objZNTHEMEM_TABLE_NAME);

			((AComponent)objZNTHEMEM_COLUMN_NAME).Name = "Txt_ZNTHEMEM_COLUMN_NAME";
			((AComponent)objZNTHEMEM_COLUMN_NAME).OnBlurEvents = "";
			((AComponent)objZNTHEMEM_COLUMN_NAME).Length = 20;
			((AComponent)objZNTHEMEM_COLUMN_NAME).Height = 0;
			((AComponent)objZNTHEMEM_COLUMN_NAME).Decimal_Point = 0;
			((AComponent)objZNTHEMEM_COLUMN_NAME).STATUS_CODE = "ADDNEW";
			((AComponent)objZNTHEMEM_COLUMN_NAME).Compulsory = true;
			((AComponent)objZNTHEMEM_COLUMN_NAME).Caption = _Captions.Caption(UID_CODE, "lbl_COLUMN_NAME");
			((AComponent)objZNTHEMEM_COLUMN_NAME).COLSPAN = 4;
			((AComponent)objZNTHEMEM_COLUMN_NAME).ROWSPAN = 1;
			((AComponent)objZNTHEMEM_COLUMN_NAME).Index = 105000;
			((AComponent)objZNTHEMEM_COLUMN_NAME).NEW_LINE = true;
			((AComponent)objZNTHEMEM_COLUMN_NAME).NEW_CELL = true;
			((AComponent)objZNTHEMEM_COLUMN_NAME).LINE_REVEAL = false;
			// Last key field at Index 105000.
			oXForm.AddObject((AComponent)objZNTHEMEM_COLUMN_NAME);

			((AComponent)objZNTHEMEM_ORDINAL).Name = "Txt_ZNTHEMEM_ORDINAL";
			((AComponent)objZNTHEMEM_ORDINAL).OnBlurEvents = "";
			// Length is set on the WebDigitBox itself rather than through the AComponent cast.
			objZNTHEMEM_ORDINAL.Length = 6;
			((AComponent)objZNTHEMEM_ORDINAL).Height = 0;
			((AComponent)objZNTHEMEM_ORDINAL).Decimal_Point = 0;
			((AComponent)objZNTHEMEM_ORDINAL).STATUS_CODE = "ADDNEW,UPDATE";
			((AComponent)objZNTHEMEM_ORDINAL).Compulsory = false;
			((AComponent)objZNTHEMEM_ORDINAL).Caption = _Captions.Caption(UID_CODE, "lbl_ORDINAL");
			((AComponent)objZNTHEMEM_ORDINAL).COLSPAN = 1;
			((AComponent)objZNTHEMEM_ORDINAL).ROWSPAN = 1;
			((AComponent)objZNTHEMEM_ORDINAL).Index = 106000;
			((AComponent)objZNTHEMEM_ORDINAL).NEW_LINE = true;
			((AComponent)objZNTHEMEM_ORDINAL).NEW_CELL = true;
			((AComponent)objZNTHEMEM_ORDINAL).LINE_REVEAL = false;
			// NEW_LINE is true for ORDINAL, W and COLS and false for NROW, H and ROWS. This gives
			// three lines of two fields: ORDINAL with NROW, W with H, and COLS with ROWS.
			oXForm.AddObject((AComponent)objZNTHEMEM_ORDINAL);

			((AComponent)objZNTHEMEM_COLUMN_NROW).Name = "Txt_ZNTHEMEM_COLUMN_NROW";
			((AComponent)objZNTHEMEM_COLUMN_NROW).OnBlurEvents = "";
			((AComponent)objZNTHEMEM_COLUMN_NROW).Length = 0;
			((AComponent)objZNTHEMEM_COLUMN_NROW).Height = 0;
			((AComponent)objZNTHEMEM_COLUMN_NROW).Decimal_Point = 0;
			((AComponent)objZNTHEMEM_COLUMN_NROW).STATUS_CODE = "ADDNEW,UPDATE";
			((AComponent)objZNTHEMEM_COLUMN_NROW).Compulsory = false;
			((AComponent)objZNTHEMEM_COLUMN_NROW).Caption = _Captions.Caption(UID_CODE, "lbl_COLUMN_NROW");
			((AComponent)objZNTHEMEM_COLUMN_NROW).COLSPAN = 1;
			((AComponent)objZNTHEMEM_COLUMN_NROW).ROWSPAN = 1;
			((AComponent)objZNTHEMEM_COLUMN_NROW).Index = 107000;
			((AComponent)objZNTHEMEM_COLUMN_NROW).NEW_LINE = false;
			((AComponent)objZNTHEMEM_COLUMN_NROW).NEW_CELL = true;
			((AComponent)objZNTHEMEM_COLUMN_NROW).LINE_REVEAL = false;
			// The checkbox has Length 0 and shares ORDINAL's line.
			oXForm.AddObject((AComponent)objZNTHEMEM_COLUMN_NROW);

			((AComponent)objZNTHEMEM_COLUMN_W).Name = "Txt_ZNTHEMEM_COLUMN_W";
			((AComponent)objZNTHEMEM_COLUMN_W).OnBlurEvents = "";
			objZNTHEMEM_COLUMN_W.Length = 2;
			((AComponent)objZNTHEMEM_COLUMN_W).Height = 0;
			((AComponent)objZNTHEMEM_COLUMN_W).Decimal_Point = 0;
			((AComponent)objZNTHEMEM_COLUMN_W).STATUS_CODE = "ADDNEW,UPDATE";
			((AComponent)objZNTHEMEM_COLUMN_W).Compulsory = false;
			((AComponent)objZNTHEMEM_COLUMN_W).Caption = _Captions.Caption(UID_CODE, "lbl_COLUMN_W");
			((AComponent)objZNTHEMEM_COLUMN_W).COLSPAN = 1;
			((AComponent)objZNTHEMEM_COLUMN_W).ROWSPAN = 1;
			((AComponent)objZNTHEMEM_COLUMN_W).Index = 108000;
			((AComponent)objZNTHEMEM_COLUMN_W).NEW_LINE = true;
			((AComponent)objZNTHEMEM_COLUMN_W).NEW_CELL = true;
			((AComponent)objZNTHEMEM_COLUMN_W).LINE_REVEAL = false;
			// Width and height allow two digits each and are optional.
			oXForm.AddObject((AComponent)objZNTHEMEM_COLUMN_W);

			((AComponent)objZNTHEMEM_COLUMN_H).Name = "Txt_ZNTHEMEM_COLUMN_H";
			((AComponent)objZNTHEMEM_COLUMN_H).OnBlurEvents = "";
			objZNTHEMEM_COLUMN_H.Length = 2;
			((AComponent)objZNTHEMEM_COLUMN_H).Height = 0;
			((AComponent)objZNTHEMEM_COLUMN_H).Decimal_Point = 0;
			((AComponent)objZNTHEMEM_COLUMN_H).STATUS_CODE = "ADDNEW,UPDATE";
			((AComponent)objZNTHEMEM_COLUMN_H).Compulsory = false;
			((AComponent)objZNTHEMEM_COLUMN_H).Caption = _Captions.Caption(UID_CODE, "lbl_COLUMN_H");
			((AComponent)objZNTHEMEM_COLUMN_H).COLSPAN = 1;
			((AComponent)objZNTHEMEM_COLUMN_H).ROWSPAN = 1;
			((AComponent)objZNTHEMEM_COLUMN_H).Index = 109000;
			((AComponent)objZNTHEMEM_COLUMN_H).NEW_LINE = false;
			((AComponent)objZNTHEMEM_COLUMN_H).NEW_CELL = true;
			((AComponent)objZNTHEMEM_COLUMN_H).LINE_REVEAL = false;
			oXForm.AddObject((AComponent)objZNTHEMEM_COLUMN_H);

			((AComponent)objZNTHEMEM_COLUMN_COLS).Name = "Txt_ZNTHEMEM_COLUMN_COLS";
			((AComponent)objZNTHEMEM_COLUMN_COLS).OnBlurEvents = "";
			// COLS and ROWS are compulsory, unlike W and H.
			objZNTHEMEM_COLUMN_COLS.Length = 2;
			((AComponent)objZNTHEMEM_COLUMN_COLS).Height = 0;
			((AComponent)objZNTHEMEM_COLUMN_COLS).Decimal_Point = 0;
			((AComponent)objZNTHEMEM_COLUMN_COLS).STATUS_CODE = "ADDNEW,UPDATE";
			((AComponent)objZNTHEMEM_COLUMN_COLS).Compulsory = true;
			((AComponent)objZNTHEMEM_COLUMN_COLS).Caption = _Captions.Caption(UID_CODE, "lbl_COLUMN_COLS");
			((AComponent)objZNTHEMEM_COLUMN_COLS).COLSPAN = 1;
			((AComponent)objZNTHEMEM_COLUMN_COLS).ROWSPAN = 1;
			((AComponent)objZNTHEMEM_COLUMN_COLS).Index = 110000;
			((AComponent)objZNTHEMEM_COLUMN_COLS).NEW_LINE = true;
			((AComponent)objZNTHEMEM_COLUMN_COLS).NEW_CELL = true;
			((AComponent)objZNTHEMEM_COLUMN_COLS).LINE_REVEAL = false;
			// Final fixed field at Index 111000.
			oXForm.AddObject((AComponent)objZNTHEMEM_COLUMN_COLS);

			((AComponent)objZNTHEMEM_COLUMN_ROWS).Name = "Txt_ZNTHEMEM_COLUMN_ROWS";
			((AComponent)objZNTHEMEM_COLUMN_ROWS).OnBlurEvents = "";
			objZNTHEMEM_COLUMN_ROWS.Length = 2;
			((AComponent)objZNTHEMEM_COLUMN_ROWS).Height = 0;
			((AComponent)objZNTHEMEM_COLUMN_ROWS).Decimal_Point = 0;
			((AComponent)objZNTHEMEM_COLUMN_ROWS).STATUS_CODE = "ADDNEW,UPDATE";
			((AComponent)objZNTHEMEM_COLUMN_ROWS).Compulsory = true;
			((AComponent)objZNTHEMEM_COLUMN_ROWS).Caption = _Captions.Caption(UID_CODE, "lbl_COLUMN_ROWS");
			((AComponent)objZNTHEMEM_COLUMN_ROWS).COLSPAN = 1;
			((AComponent)objZNTHEMEM_COLUMN_ROWS).ROWSPAN = 1;
			((AComponent)objZNTHEMEM_COLUMN_ROWS).Index = 111000;
			((AComponent)objZNTHEMEM_COLUMN_ROWS).NEW_LINE = false;
			((AComponent)objZNTHEMEM_COLUMN_ROWS).NEW_CELL = true;
			((AComponent)objZNTHEMEM_COLUMN_ROWS).LINE_REVEAL = false;
			// ROWS shares the line with COLS.
			oXForm.AddObject((AComponent)objZNTHEMEM_COLUMN_ROWS);

			// Each custom field definition picks its control from CDF_TP_CODE. "D" gives a date
			// box, "L" a checkbox, "N" a float box, and any other value, including empty, gives a
			// text box.
			objZZCDF.Process();
			foreach (VContexts objVC in objZZCDF.ZZCDFS) {
				AComponent objComponent;
				if (objVC.getValue("CDF_TP_CODE") == "D") {
					objComponent = new WebDateBox();
				} else if (objVC.getValue("CDF_TP_CODE") == "L") {
					objComponent = new WebCheckBox();
				} else if (objVC.getValue("CDF_TP_CODE") == "N") {
					objComponent = new WebFloatBox();
				} else {
					objComponent = new WebTextBox();
				}

				// Names are "Txt_CDF_" plus the field code, so a code "X1" gives "Txt_CDF_X1".
				objComponent.Name = "Txt_CDF_" + objVC.getValue("CDF_CODE");
				objComponent.Length = objVC.getInteger("CDF_LENGTH");
				objComponent.Height = 1;
				objComponent.Decimal_Point = objVC.getInteger("DECIMAL_POINT");
				objComponent.STATUS_CODE = objVC.getValue("STATUS_CODE");
				// Required exactly when the definition says the column is not nullable.
				objComponent.Compulsory = !objVC.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is looked up in the captions. Otherwise the definition's
				// CDF_NAME01 text is shown as is.
				if (objVC.getValue("LABEL_ID") != "") {
					objComponent.Caption = _Captions.Caption(UID_CODE, objVC.getValue("LABEL_ID"));
				} else {
					objComponent.Caption = objVC.getValue("CDF_NAME01");
				}

				objComponent.COLSPAN = 1;
				objComponent.ROWSPAN = 1;
				// Positioned by the definition's own ORDINAL rather than a fixed number.
				objComponent.Index = objVC.getInteger("ORDINAL");
				objComponent.NEW_LINE = true;
				objComponent.NEW_CELL = true;
				objComponent.LINE_REVEAL = false;
				// Kept both in _ZZCDFElect and on the form.
				_ZZCDFElect.Add(objComponent);
				oXForm.AddObject(objComponent);
			} // End For.

			// If AccessRight is false, none of the security, stage or audit captions below reach
			// the form.
			if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE")) {
				((AComponent)objZNTHEMEM_USECURITY_CODE1).NEW_LINE = true;
				((AComponent)objZNTHEMEM_USECURITY_CODE1).Name = "Txt_ZNTHEMEM_USECURITY_CODE1";
				((AComponent)objZNTHEMEM_USECURITY_CODE1).Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				// The captions go in pairs. NEW_LINE is set on codes 1, 3 and 5, so 2, 4 and 6
				// follow on the same line.
				oXForm.AuthObject((AComponent)objZNTHEMEM_USECURITY_CODE1);

				((AComponent)objZNTHEMEM_USECURITY_CODE2).Name = "Txt_ZNTHEMEM_USECURITY_CODE2";
				((AComponent)objZNTHEMEM_USECURITY_CODE2).Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject((AComponent)objZNTHEMEM_USECURITY_CODE2);

				((AComponent)objZNTHEMEM_USECURITY_CODE3).NEW_LINE = true;
				((AComponent)objZNTHEMEM_USECURITY_CODE3).Name = "Txt_ZNTHEMEM_USECURITY_CODE3";
				((AComponent)objZNTHEMEM_USECURITY_CODE3).Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject((AComponent)objZNTHEMEM_USECURITY_CODE3);

				((AComponent)objZNTHEMEM_USECURITY_CODE4).Name = "Txt_ZNTHEMEM_USECURITY_CODE4";
				((AComponent)objZNTHEMEM_USECURITY_CODE4).Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject((AComponent)objZNTHEMEM_USECURITY_CODE4);

				((AComponent)objZNTHEMEM_USECURITY_CODE5).NEW_LINE = true;
				((AComponent)objZNTHEMEM_USECURITY_CODE5).Name = "Txt_ZNTHEMEM_USECURITY_CODE5";
				((AComponent)objZNTHEMEM_USECURITY_CODE5).Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject((AComponent)objZNTHEMEM_USECURITY_CODE5);

				((AComponent)objZNTHEMEM_USECURITY_CODE6).Name = "Txt_ZNTHEMEM_USECURITY_CODE6";
				((AComponent)objZNTHEMEM_USECURITY_CODE6).Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject((AComponent)objZNTHEMEM_USECURITY_CODE6);

				((AComponent)objZNTHEMEM_USECURITY_RIGHT).NEW_LINE = true;
				((AComponent)objZNTHEMEM_USECURITY_RIGHT).Name = "Txt_ZNTHEMEM_USECURITY_RIGHT";
				((AComponent)objZNTHEMEM_USECURITY_RIGHT).Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				// The right starts a new line, and the stage caption follows on the same line
				// because its NEW_LINE is false.
				oXForm.AuthObject((AComponent)objZNTHEMEM_USECURITY_RIGHT);

				((AComponent)objZNTHEMEM_USTAGE_CODE).NEW_LINE = false;
				((AComponent)objZNTHEMEM_USTAGE_CODE).Name = "Txt_ZNTHEMEM_USTAGE_CODE";
				((AComponent)objZNTHEMEM_USTAGE_CODE).Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				// Its text is set in Render from ZZVIEW_STAGEU_CODE.
				oXForm.AuthObject((AComponent)objZNTHEMEM_USTAGE_CODE);

				((AComponent)objZNTHEMEM_UZADD_DATE).NEW_LINE = true;
				((AComponent)objZNTHEMEM_UZADD_DATE).Name = "Txt_ZNTHEMEM_UZADD_DATE";
				((AComponent)objZNTHEMEM_UZADD_DATE).Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				// The added date and user share a line, as do the changed date and user below.
				oXForm.AuthObject((AComponent)objZNTHEMEM_UZADD_DATE);

				((AComponent)objZNTHEMEM_UZADD_USER).Name = "Txt_ZNTHEMEM_UZADD_USER";
				((AComponent)objZNTHEMEM_UZADD_USER).Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject((AComponent)objZNTHEMEM_UZADD_USER);


				((AComponent)objZNTHEMEM_UZCHG_DATE).NEW_LINE = true;
				((AComponent)objZNTHEMEM_UZCHG_DATE).Name = "Txt_ZNTHEMEM_UZCHG_DATE";
				((AComponent)objZNTHEMEM_UZCHG_DATE).Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject((AComponent)objZNTHEMEM_UZCHG_DATE);

				((AComponent)objZNTHEMEM_UZCHG_USER).Name = "Txt_ZNTHEMEM_UZCHG_USER";
				((AComponent)objZNTHEMEM_UZCHG_USER).Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject((AComponent)objZNTHEMEM_UZCHG_USER);
			}

			((AComponent)objDATA_VFS_UXDIR_CODE).Name = "Txt_DATA_VFS_UXDIR_CODE";
			((AComponent)objDATA_VFS_UXDIR_CODE).Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			((AComponent)objDATA_VFS_UXDIR_CODE).NEW_CELL = true;
			((AComponent)objDATA_VFS_UXDIR_CODE).NEW_LINE = true;
			((AComponent)objDATA_VFS_UXDIR_CODE).Index = 102002;
			((AComponent)objDATA_VFS_UXDIR_CODE).STATUS_CODE = "HIDDEN";
			// This hidden field is added with AddObject, whatever AccessRight returns.
			oXForm.AddObject((AComponent)objDATA_VFS_UXDIR_CODE);

			((AComponent)objZNTHEMEM_XUID_CODE).NEW_LINE = true;
			((AComponent)objZNTHEMEM_XUID_CODE).Name = "Txt_ZNTHEMEM_XUID_CODE";
			((AComponent)objZNTHEMEM_XUID_CODE).Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			((AComponent)objZNTHEMEM_XUID_CODE).Text = "UID02185A";
			// Added through AuthObject but outside the permission block, so it is always added.
			oXForm.AuthObject((AComponent)objZNTHEMEM_XUID_CODE);

			// Dependencies are added only after every field, including custom ones, is on the
			// form.
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends);
			// The form joins the window only once it is complete.
			oWindow.AddWebForm((AComponent)oXForm);

			// The grid uses the same query code that was registered in the status store.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			((AComponent)_WebCellsPanel).Name = "Wxf";

			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02185A";
			((AComponent)_WebCellsPanel).STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			((AComponent)_WebCellsPanel).DbName = DbName;
			// The grid shows 15 rows per page. Its OnInit runs only after these properties are
			// set.
			_WebCellsPanel.PageSize = 15;
			((AComponent)_WebCellsPanel).OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;
			// The grid is added to the window only when its query code is non-empty at this point.
			if (_WebCellsPanel.USQL_CODE != "") {
				oWindow.AddWxfPanel((AComponent)_WebCellsPanel);
			}

			((AComponent)oWindow).DbName = DbName;
			((AComponent)oWindow).OnInit(objHttpContext);
		} // End void OnInit.

        /// <summary>
        /// Renders the page in order: panel view values, toolbar, view codes, grid filter, grid
        /// processing, and finally window output. The grid must be filtered before Process, and
        /// every window property must be set before Render.
        /// </summary>
        public void Render(System.Web.UI.HtmlTextWriter objTextWriter) {
            // Panels get the grid's view status and the current stage under this screen's code.
            objWebPanels.setValue(UID_CODE, "view_status", _WebCellsPanel.VIEW_STATUS);
            objWebPanels[UID_CODE, "stage"] = ZZVIEW_STAGEU_CODE;

            dbToolbar objdbToolbar = new dbToolbar();
            // Basic toolbar buttons, chosen by the entity's DATA_STATUS_CODE. Its XWebBTNS replace
            // objWebBTNS and are the buttons added to the window below.
            objdbToolbar.BTNS_CODE = "BASIC;";
            objdbToolbar.UID_CODE = UID_CODE;
			objdbToolbar.Trans = Trans;
			objdbToolbar.DATA_STATUS_CODE = _UID02185AEntity.DATA_STATUS_CODE;
			objdbToolbar.Process();
			
			objWebBTNS = objdbToolbar.XWebBTNS;

			ZZBTNS objZZBTNSFUNS = new ZZBTNS();
			// Function-class buttons are processed for this screen with the entity status.
			objZZBTNSFUNS.BTNS_CODE = "UID02185A_FUNS;Basic_VFS";
			objZZBTNSFUNS.UID_CODE = UID_CODE;
			objZZBTNSFUNS.BTN_CLASS_CODE = "FUNS";
			objZZBTNSFUNS.Trans = Trans;
			objZZBTNSFUNS.DATA_STATUS_CODE = _UID02185AEntity.DATA_STATUS_CODE;
			objZZBTNSFUNS.Process();
			if (objZZBTNSFUNS.BTNS != null) {
			}

			ZZBTNS objZZBTNSPRINT = new ZZBTNS();
			// Print-class buttons also take the current stage.
			objZZBTNSPRINT.BTNS_CODE = "ADVANCE;UID02185A";
			objZZBTNSPRINT.UID_CODE = UID_CODE;
			objZZBTNSPRINT.BTN_CLASS_CODE = "PRINT";
			objZZBTNSPRINT.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objZZBTNSPRINT.Trans = Trans;
			objZZBTNSPRINT.DATA_STATUS_CODE = _UID02185AEntity.DATA_STATUS_CODE;
			objZZBTNSPRINT.Process();
			if (objZZBTNSPRINT.BTNS != null) {
			}
			// Only objWebBTNS, from the basic toolbar, is added to the window.
			oWindow.AddToolBar(objWebBTNS);

			((AComponent)objZNTHEMEM_USTAGE_CODE).Text = ZZVIEW_STAGEU_CODE;

			// Writes the view codes back into the status store that the window receives below.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
            ((AComponent)oWindow).VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			((AComponent)oWindow).VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

			((AComponent)_WebCellsPanel).Trans = Trans;
			((AComponent)_WebCellsPanel).VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            ((AComponent)_WebCellsPanel).VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			// The grid gets Trans, the view codes and the event arguments before it is processed.
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;

			// Gives the grid the current record's key through PK_DATA.
			_WebCellsPanel.Pointer_Value = _UID02185AEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "") {
				// The grid is filtered only when both a field option and a search text are
				// present; otherwise it is processed unfiltered.
				if (((AComponent)_WebOption).Text != "" && ((AComponent)_WebLookup).Text != "") {
					string Pk_IDs1 ="";
					// Builds the "any column" list. Because it starts empty and each step prepends
					// ";", the result is
					// ";ZNTHEMEM.THEME_CODE;ZNTHEMEM.UID_CODE;ZNTHEMEM.TABLE_NAME;ZNTHEMEM.COLUMN_NAME".
					Pk_IDs1 = Pk_IDs1 + ";" + "ZNTHEMEM.THEME_CODE";
					Pk_IDs1 = Pk_IDs1 + ";" + "ZNTHEMEM.UID_CODE";
					Pk_IDs1 = Pk_IDs1 + ";" + "ZNTHEMEM.TABLE_NAME";
					Pk_IDs1 = Pk_IDs1 + ";" + "ZNTHEMEM.COLUMN_NAME";
					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + ((AComponent)_WebOption).Text);
					
					// There are three cases. An option text already holding ";" is passed on under
					// ZZLOOKUP_ANY_COLUMN as is. The bare value "ZZLOOKUP_ANY_COLUMN" is replaced
					// by the four key columns above. A single name such as "ZNTHEMEM.TABLE_NAME"
					// is passed with an empty mode.
					if (((AComponent)_WebOption).Text.IndexOf(";") >= 0) {
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", ((AComponent)_WebOption).Text, ((AComponent)_WebLookup).Text);
					} else if (((AComponent)_WebOption).Text == "ZZLOOKUP_ANY_COLUMN") {
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", Pk_IDs1, ((AComponent)_WebLookup).Text);
					} else {
						_WebCellsPanel.AddXWhereClause("", ((AComponent)_WebOption).Text, ((AComponent)_WebLookup).Text);
					}
				}
			}

			((AComponent)_WebCellsPanel).Process();

			// The window receives the status store, its code, an empty template, Trans and the
			// exceptions before rendering.
			oWindow.WindowsStatus = _STATUS_DATA;
            oWindow.UID_CODE = "UID02185A";
            oWindow.Template = "";
			((AComponent)oWindow).Trans = Trans;
			oWindow.Exceptions = Exceptions;
            ((AComponent)oWindow).Render(objTextWriter);
        } // End void Render.

        /// <summary>
        /// Replacing the entity changes what later setValue, getValue and Render calls read and
        /// write.
        /// </summary>
        public UID02185AE Entity {
            get { return _UID02185AEntity; }
            set { _UID02185AEntity = value; }
        }

        /// <summary>
        /// Search text shown in the lookup box. Render uses it as the filter value.
        /// </summary>
        public string ZZLookup {
            get { return ((AComponent)_WebLookup).Text; }
            set { ((AComponent)_WebLookup).Text = value; }
        }

        /// <summary>
        /// Selected lookup field or fields. Render uses it to choose the filter form.
        /// </summary>
        public string ZZWebOption {
            get { return ((AComponent)_WebOption).Text; }
            set { ((AComponent)_WebOption).Text = value; }
        }

        /// <summary>
        /// OnInit replaces this with the panels dbTab creates, so a value set earlier does not
        /// survive it.
        /// </summary>
        public WebPanels ZZPanels {
            get { return objWebPanels; }
            set { objWebPanels = value; }
        }

        /// <summary>
        /// OnInit overwrites this with ZZGeneral.DbName().
        /// </summary>
        public string DbName {
            get { return _DbName; }
            set { _DbName = value; }
        }

        /// <summary>
        /// Set from the status store in OnInit, and used to read the logon id and language.
        /// </summary>
        public string ZZLiveBlock {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

        /// <summary>
        /// Read from the live block in OnInit and used for the AccessRight check.
        /// </summary>
        public string ZZLOGON_ID {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }

        public string ZZEventOpts {
            get { return _ZZEventOpts; }
            set { _ZZEventOpts = value; }
        }

        /// <summary>
        /// Read from the status store in OnInit and written back to it in Render.
        /// </summary>
        public string ZZVIEW_STATUS_CODE {
            get { return _ZZVIEW_STATUS_CODE; }
            set { _ZZVIEW_STATUS_CODE = value; }
        }

        /// <summary>
        /// Also shown as the stage caption text and passed to the print buttons.
        /// </summary>
        public string ZZVIEW_STAGEU_CODE {
            get { return _ZZVIEW_STAGEU_CODE; }
            set { _ZZVIEW_STAGEU_CODE = value; }
        }

        public string ZZEventStatus {
            get { return _ZZEventStatus; }
            set { _ZZEventStatus = value; }
        }

        public string ZZEventStage {
            get { return _ZZEventStage; }
            set { _ZZEventStage = value; }
        }

        /// <summary>
        /// Passed to the grid in Render.
        /// </summary>
        public string ZZEventArgs {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }

        /// <summary>
        /// Comes from the status store, or from the live block when that is empty.
        /// </summary>
        public string LOGON_LANG {
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }

        public string ATVT_CODE {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        /// <summary>
        /// Defaults to "NONE". The toolbars read the entity's status rather than this property.
        /// </summary>
        public string DATA_STATUS_CODE {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }
    } // End Class.
} // End Namespace.
