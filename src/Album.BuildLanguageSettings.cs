/*
 * Turns an AlbumLanguageSettings value into a block of JavaScript assignment statements, one per
 * label. ScriptBuildLanguageSettings reads each label field in a fixed order and passes it through
 * either getJavaScriptEncoded or getJavaScriptEncodedRaw. It then wraps the result in double
 * quotes and appends a line of the form prefix, name, equals sign, quoted value, CR LF to a single
 * StringBuilder. The method keeps no state between calls, and the returned string is its only
 * output. The encoder is chosen line by line rather than by any naming rule, so each line has to
 * be checked on its own.
 */
using System.Text;

namespace Telvovik
{
	// Telvovik Album

	public partial class Album
	{
		/// <summary>
		/// Generate source code for the text labels on the album
		/// </summary>
		private string ScriptBuildLanguageSettings(ref AlbumLanguageSettings Settings, string VariablePrefix)
		{

			// Build the initial string

			const string Newline = "\r\n";
			// 4096 is only the starting capacity. StringBuilder enlarges itself when the appended
			// lines outgrow it, so the number affects allocations, not the output. Settings
			// arrives by ref but is only read, and no field of it is assigned anywhere in the
			// method.
			StringBuilder buffer = new StringBuilder(4096);

			// Every line below follows the same template: VariablePrefix, the output name, an
			// equals sign, the encoded value between literal double quotes, then CR LF. With
			// VariablePrefix "p." and an encoded value abc, this line yields p.LabelCaptPrefix =
			// "abc" followed by a carriage return and a line feed. C# string concatenation treats
			// a null VariablePrefix as empty, so a null prefix gives bare names rather than an
			// exception. No semicolon is written, and each statement ends only at its line break,
			// so the lines must not be joined.
			buffer.Append(VariablePrefix + "LabelCaptPrefix = \"" + getJavaScriptEncoded(Settings.LabelCaptPrefix) + "\"" + Newline);
			// The quotes around the value are supplied here, not by the encoder, so whatever the
			// encoder returns becomes the body of a double-quoted literal.
			buffer.Append(VariablePrefix + "LabelCaptSuffix = \"" + getJavaScriptEncoded(Settings.LabelCaptSuffix) + "\"" + Newline);

			// Prefix and suffix labels come in pairs, and each half is encoded and emitted as its
			// own statement rather than as one combined text.
			buffer.Append(VariablePrefix + "LabelCNumPrefix = \"" + getJavaScriptEncoded(Settings.LabelCNumPrefix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelCNumSuffix = \"" + getJavaScriptEncoded(Settings.LabelCNumSuffix) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelPagePrefix = \"" + getJavaScriptEncoded(Settings.LabelPagePrefix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelPageSuffix = \"" + getJavaScriptEncoded(Settings.LabelPageSuffix) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelIFilPrefix = \"" + getJavaScriptEncoded(Settings.LabelIFilPrefix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelIFilSuffix = \"" + getJavaScriptEncoded(Settings.LabelIFilSuffix) + "\"" + Newline);

			// The IPix group has three parts, Prefix, Midfix and Suffix, each emitted as a
			// separate statement. The same three-part shape appears again for the Ctr labels
			// further down.
			buffer.Append(VariablePrefix + "LabelIPixPrefix = \"" + getJavaScriptEncoded(Settings.LabelIPixPrefix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelIPixMidfix = \"" + getJavaScriptEncoded(Settings.LabelIPixMidfix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelIPixSuffix = \"" + getJavaScriptEncoded(Settings.LabelIPixSuffix) + "\"" + Newline);

			// The IByt, MFil and MByt pairs repeat the Prefix/Suffix shape, each as two
			// plain-encoded statements.
			buffer.Append(VariablePrefix + "LabelIBytPrefix = \"" + getJavaScriptEncoded(Settings.LabelIBytPrefix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelIBytSuffix = \"" + getJavaScriptEncoded(Settings.LabelIBytSuffix) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelMFilPrefix = \"" + getJavaScriptEncoded(Settings.LabelMFilPrefix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelMFilSuffix = \"" + getJavaScriptEncoded(Settings.LabelMFilSuffix) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelMBytPrefix = \"" + getJavaScriptEncoded(Settings.LabelMBytPrefix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelMBytSuffix = \"" + getJavaScriptEncoded(Settings.LabelMBytSuffix) + "\"" + Newline);

			// The spaces that pad the output names, such as the two after LabelIndexLeft, are
			// written into the generated text. They sit between the name and the equals sign, so
			// they only align the columns and do not become part of the JavaScript name.
			buffer.Append(VariablePrefix + "LabelIndexLeft  = \"" + getJavaScriptEncoded(Settings.LabelIndexLeft) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelIndexRight = \"" + getJavaScriptEncoded(Settings.LabelIndexRight) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelFirst      = \"" + getJavaScriptEncoded(Settings.LabelFirst) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelPrevious   = \"" + getJavaScriptEncoded(Settings.LabelPrevious) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelCtrPrefix  = \"" + getJavaScriptEncoded(Settings.LabelCtrPrefix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelCtrMidfix  = \"" + getJavaScriptEncoded(Settings.LabelCtrMidfix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelCtrSuffix  = \"" + getJavaScriptEncoded(Settings.LabelCtrSuffix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelNext       = \"" + getJavaScriptEncoded(Settings.LabelNext) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelLast       = \"" + getJavaScriptEncoded(Settings.LabelLast) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelShareIndex = \"" + getJavaScriptEncoded(Settings.LabelShareIndex) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelSharePage  = \"" + getJavaScriptEncoded(Settings.LabelSharePage) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptions    = \"" + getJavaScriptEncoded(Settings.LabelOptions) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelShowStart  = \"" + getJavaScriptEncoded(Settings.LabelShowStart) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelShowStop   = \"" + getJavaScriptEncoded(Settings.LabelShowStop) + "\"" + Newline);
			// Here the output name differs from the settings field: Settings.LabelBasic is emitted
			// as BasicLabel, and on the next line Settings.LabelBasicMsg is emitted as
			// BasicMessage. Unlike most other lines, a rename on either side cannot rely on the
			// two names matching.
			buffer.Append(VariablePrefix + "BasicLabel      = \"" + getJavaScriptEncoded(Settings.LabelBasic) + "\"" + Newline);
			buffer.Append(VariablePrefix + "BasicMessage    = \"" + getJavaScriptEncoded(Settings.LabelBasicMsg) + "\"" + Newline);
			// LabelOptionsTip and LabelOptionsOff go through getJavaScriptEncodedRaw instead of
			// getJavaScriptEncoded. LabelOptionsOff shows that the Raw encoder is not reserved for
			// names ending in Tip, and the LabelOptTip lines near the end show the reverse. When
			// adding a label, the encoder has to be chosen deliberately rather than copied from a
			// neighbour with a similar name.
			buffer.Append(VariablePrefix + "LabelOptionsTip = \"" + getJavaScriptEncodedRaw(Settings.LabelOptionsTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptionsOff = \"" + getJavaScriptEncodedRaw(Settings.LabelOptionsOff) + "\"" + Newline);
			// The Stat prefix and suffix return to the plain encoder after the two Raw lines
			// above.
			buffer.Append(VariablePrefix + "LabelStatPrefix = \"" + getJavaScriptEncoded(Settings.LabelStatPrefix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelStatSuffix = \"" + getJavaScriptEncoded(Settings.LabelStatSuffix) + "\"" + Newline);

			// Within the Shar block, the IndTip and PagTip lines use the Raw encoder, while the
			// Sub, Bod, Tit and Des lines below use the plain one.
			buffer.Append(VariablePrefix + "LabelSharIndTip = \"" + getJavaScriptEncodedRaw(Settings.LabelSharIndTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelSharPagTip = \"" + getJavaScriptEncodedRaw(Settings.LabelSharPagTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelSharIndSub = \"" + getJavaScriptEncoded(Settings.LabelSharIndSub) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelSharPagSub = \"" + getJavaScriptEncoded(Settings.LabelSharPagSub) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelSharIndBod = \"" + getJavaScriptEncoded(Settings.LabelSharIndBod) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelSharPagBod = \"" + getJavaScriptEncoded(Settings.LabelSharPagBod) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelSharPagTit = \"" + getJavaScriptEncoded(Settings.LabelSharPagTit) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelSharPagDes = \"" + getJavaScriptEncoded(Settings.LabelSharPagDes) + "\"" + Newline);

			// The Mdia block has the same split: the IndTip and PagTip lines are Raw, while the
			// five lines after them, such as LabelMdiaTipPag, are plain even though their names
			// contain Tip.
			buffer.Append(VariablePrefix + "LabelMdiaIndTip = \"" + getJavaScriptEncodedRaw(Settings.LabelMdiaIndTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelMdiaPagTip = \"" + getJavaScriptEncodedRaw(Settings.LabelMdiaPagTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelMdiaTipPag = \"" + getJavaScriptEncoded(Settings.LabelMdiaTipPag) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelMdiaTipImg = \"" + getJavaScriptEncoded(Settings.LabelMdiaTipImg) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelMdiaTipMed = \"" + getJavaScriptEncoded(Settings.LabelMdiaTipMed) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelMdiaTipPix = \"" + getJavaScriptEncoded(Settings.LabelMdiaTipPix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelMdiaTipByt = \"" + getJavaScriptEncoded(Settings.LabelMdiaTipByt) + "\"" + Newline);

			// Every line in the NBar block uses the Raw encoder; no NBar label here is
			// plain-encoded.
			buffer.Append(VariablePrefix + "LabelNBarShoTip = \"" + getJavaScriptEncodedRaw(Settings.LabelNBarShoTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelNBarFirTip = \"" + getJavaScriptEncodedRaw(Settings.LabelNBarFirTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelNBarPreTip = \"" + getJavaScriptEncodedRaw(Settings.LabelNBarPreTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelNBarNexTip = \"" + getJavaScriptEncodedRaw(Settings.LabelNBarNexTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelNBarLasTip = \"" + getJavaScriptEncodedRaw(Settings.LabelNBarLasTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelNBarIndTip = \"" + getJavaScriptEncodedRaw(Settings.LabelNBarIndTip) + "\"" + Newline);

			// The ZBar block alternates: each label is emitted plain and is followed by its Tip
			// counterpart emitted Raw, for Fit, Fil, Str, Red, Per, Sma and Big.
			buffer.Append(VariablePrefix + "LabelZBarFit    = \"" + getJavaScriptEncoded(Settings.LabelZBarFit) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarFitTip = \"" + getJavaScriptEncodedRaw(Settings.LabelZBarFitTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarFil    = \"" + getJavaScriptEncoded(Settings.LabelZBarFil) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarFilTip = \"" + getJavaScriptEncodedRaw(Settings.LabelZBarFilTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarStr    = \"" + getJavaScriptEncoded(Settings.LabelZBarStr) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarStrTip = \"" + getJavaScriptEncodedRaw(Settings.LabelZBarStrTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarRed    = \"" + getJavaScriptEncoded(Settings.LabelZBarRed) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarRedTip = \"" + getJavaScriptEncodedRaw(Settings.LabelZBarRedTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarPer    = \"" + getJavaScriptEncoded(Settings.LabelZBarPer) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarPerTip = \"" + getJavaScriptEncodedRaw(Settings.LabelZBarPerTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarSma    = \"" + getJavaScriptEncoded(Settings.LabelZBarSma) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarSmaTip = \"" + getJavaScriptEncodedRaw(Settings.LabelZBarSmaTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarBig    = \"" + getJavaScriptEncoded(Settings.LabelZBarBig) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarBigTip = \"" + getJavaScriptEncodedRaw(Settings.LabelZBarBigTip) + "\"" + Newline);
			// Tal and Wid break the alternation: they are emitted plain and have no Tip line.
			buffer.Append(VariablePrefix + "LabelZBarTal    = \"" + getJavaScriptEncoded(Settings.LabelZBarTal) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBarWid    = \"" + getJavaScriptEncoded(Settings.LabelZBarWid) + "\"" + Newline);
			// The 050, 100 and 200 labels resume the plain-then-Raw pairing. The digits are only
			// part of the names and put no number into the output.
			buffer.Append(VariablePrefix + "LabelZBar050    = \"" + getJavaScriptEncoded(Settings.LabelZBar050) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBar050Tip = \"" + getJavaScriptEncodedRaw(Settings.LabelZBar050Tip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBar100    = \"" + getJavaScriptEncoded(Settings.LabelZBar100) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBar100Tip = \"" + getJavaScriptEncodedRaw(Settings.LabelZBar100Tip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBar200    = \"" + getJavaScriptEncoded(Settings.LabelZBar200) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelZBar200Tip = \"" + getJavaScriptEncodedRaw(Settings.LabelZBar200Tip) + "\"" + Newline);

			// LabelQBarInd is followed by a Raw Tip line, but LabelQBarPag, two lines down, has no
			// Tip line.
			buffer.Append(VariablePrefix + "LabelQBarInd    = \"" + getJavaScriptEncoded(Settings.LabelQBarInd) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelQBarIndTip = \"" + getJavaScriptEncodedRaw(Settings.LabelQBarIndTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelQBarPag    = \"" + getJavaScriptEncoded(Settings.LabelQBarPag) + "\"" + Newline);

			// The OBar block starts with a plain On/Off pair. Then Cap, Nav, Zoo, Qua and Scr each
			// get a base label followed by its On and Off variants, all plain-encoded.
			buffer.Append(VariablePrefix + "LabelOBarOn     = \"" + getJavaScriptEncoded(Settings.LabelOBarOn) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOBarOff    = \"" + getJavaScriptEncoded(Settings.LabelOBarOff) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelOBarCap    = \"" + getJavaScriptEncoded(Settings.LabelOBarCap) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOBarCapOn  = \"" + getJavaScriptEncoded(Settings.LabelOBarCapOn) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOBarCapOff = \"" + getJavaScriptEncoded(Settings.LabelOBarCapOff) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelOBarNav    = \"" + getJavaScriptEncoded(Settings.LabelOBarNav) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOBarNavOn  = \"" + getJavaScriptEncoded(Settings.LabelOBarNavOn) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOBarNavOff = \"" + getJavaScriptEncoded(Settings.LabelOBarNavOff) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelOBarZoo    = \"" + getJavaScriptEncoded(Settings.LabelOBarZoo) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOBarZooOn  = \"" + getJavaScriptEncoded(Settings.LabelOBarZooOn) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOBarZooOff = \"" + getJavaScriptEncoded(Settings.LabelOBarZooOff) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelOBarQua    = \"" + getJavaScriptEncoded(Settings.LabelOBarQua) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOBarQuaOn  = \"" + getJavaScriptEncoded(Settings.LabelOBarQuaOn) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOBarQuaOff = \"" + getJavaScriptEncoded(Settings.LabelOBarQuaOff) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelOBarScr    = \"" + getJavaScriptEncoded(Settings.LabelOBarScr) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOBarScrOn  = \"" + getJavaScriptEncoded(Settings.LabelOBarScrOn) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOBarScrOff = \"" + getJavaScriptEncoded(Settings.LabelOBarScrOff) + "\"" + Newline);

			// From here to the end every line uses getJavaScriptEncoded, and the Raw encoder does
			// not appear again.
			buffer.Append(VariablePrefix + "LabelOptMore    = \"" + getJavaScriptEncoded(Settings.LabelOptMore) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLess    = \"" + getJavaScriptEncoded(Settings.LabelOptLess) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptThm     = \"" + getJavaScriptEncoded(Settings.LabelOptThm) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptThmThm  = \"" + getJavaScriptEncoded(Settings.LabelOptThmThm) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptThmSet  = \"" + getJavaScriptEncoded(Settings.LabelOptThmSet) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptThmSty  = \"" + getJavaScriptEncoded(Settings.LabelOptThmSty) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptThmDef  = \"" + getJavaScriptEncoded(Settings.LabelOptThmDef) + "\"" + Newline);
			// Each OptLay label is one statement. Their order here sets only their order in the
			// returned text, since no generated statement reads another.
			buffer.Append(VariablePrefix + "LabelOptLay     = \"" + getJavaScriptEncoded(Settings.LabelOptLay) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayInd  = \"" + getJavaScriptEncoded(Settings.LabelOptLayInd) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayPag  = \"" + getJavaScriptEncoded(Settings.LabelOptLayPag) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayTitl = \"" + getJavaScriptEncoded(Settings.LabelOptLayTitl) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayDesc = \"" + getJavaScriptEncoded(Settings.LabelOptLayDesc) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayExit = \"" + getJavaScriptEncoded(Settings.LabelOptLayExit) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayCapt = \"" + getJavaScriptEncoded(Settings.LabelOptLayCapt) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayCNum = \"" + getJavaScriptEncoded(Settings.LabelOptLayCNum) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayPNum = \"" + getJavaScriptEncoded(Settings.LabelOptLayPNum) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayIFil = \"" + getJavaScriptEncoded(Settings.LabelOptLayIFil) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayIPix = \"" + getJavaScriptEncoded(Settings.LabelOptLayIPix) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayIByt = \"" + getJavaScriptEncoded(Settings.LabelOptLayIByt) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayMFil = \"" + getJavaScriptEncoded(Settings.LabelOptLayMFil) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayMByt = \"" + getJavaScriptEncoded(Settings.LabelOptLayMByt) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayNBar = \"" + getJavaScriptEncoded(Settings.LabelOptLayNBar) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayZBar = \"" + getJavaScriptEncoded(Settings.LabelOptLayZBar) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayQBar = \"" + getJavaScriptEncoded(Settings.LabelOptLayQBar) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayOBar = \"" + getJavaScriptEncoded(Settings.LabelOptLayOBar) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayScrl = \"" + getJavaScriptEncoded(Settings.LabelOptLayScrl) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayMTip = \"" + getJavaScriptEncoded(Settings.LabelOptLayMTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayLTip = \"" + getJavaScriptEncoded(Settings.LabelOptLayLTip) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelOptLayShrl = \"" + getJavaScriptEncoded(Settings.LabelOptLayShrl) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptLayOptl = \"" + getJavaScriptEncoded(Settings.LabelOptLayOptl) + "\"" + Newline);

			// The OptInd and OptPag groups share several suffixes, such as Qual, Mdia, Zoom and
			// Prct, but they map to distinct settings fields, so each must be edited on its own
			// line.
			buffer.Append(VariablePrefix + "LabelOptInd     = \"" + getJavaScriptEncoded(Settings.LabelOptInd) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptIndQual = \"" + getJavaScriptEncoded(Settings.LabelOptIndQual) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptIndMdia = \"" + getJavaScriptEncoded(Settings.LabelOptIndMdia) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptIndSlct = \"" + getJavaScriptEncoded(Settings.LabelOptIndSlct) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptIndZoom = \"" + getJavaScriptEncoded(Settings.LabelOptIndZoom) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptIndPrct = \"" + getJavaScriptEncoded(Settings.LabelOptIndPrct) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptIndWdth = \"" + getJavaScriptEncoded(Settings.LabelOptIndWdth) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptIndHght = \"" + getJavaScriptEncoded(Settings.LabelOptIndHght) + "\"" + Newline);

			buffer.Append(VariablePrefix + "LabelOptPag     = \"" + getJavaScriptEncoded(Settings.LabelOptPag) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptPagQual = \"" + getJavaScriptEncoded(Settings.LabelOptPagQual) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptPagMdia = \"" + getJavaScriptEncoded(Settings.LabelOptPagMdia) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptPagPrld = \"" + getJavaScriptEncoded(Settings.LabelOptPagPrld) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptPagZoom = \"" + getJavaScriptEncoded(Settings.LabelOptPagZoom) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptPagPrct = \"" + getJavaScriptEncoded(Settings.LabelOptPagPrct) + "\"" + Newline);

			// LabelOptTip through LabelOptTip7 are plain-encoded even though their names contain
			// Tip, unlike the Raw tooltip lines higher up.
			buffer.Append(VariablePrefix + "LabelOptTip     = \"" + getJavaScriptEncoded(Settings.LabelOptTip) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptTip1    = \"" + getJavaScriptEncoded(Settings.LabelOptTip1) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptTip2    = \"" + getJavaScriptEncoded(Settings.LabelOptTip2) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptTip3    = \"" + getJavaScriptEncoded(Settings.LabelOptTip3) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptTip4    = \"" + getJavaScriptEncoded(Settings.LabelOptTip4) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptTip5    = \"" + getJavaScriptEncoded(Settings.LabelOptTip5) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptTip6    = \"" + getJavaScriptEncoded(Settings.LabelOptTip6) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptTip7    = \"" + getJavaScriptEncoded(Settings.LabelOptTip7) + "\"" + Newline);

			// The three Enm labels are the last statements. The final line ends with CR LF like
			// every other, so concatenating this result with further text keeps every statement on
			// its own line.
			buffer.Append(VariablePrefix + "LabelOptMdiaEnm = \"" + getJavaScriptEncoded(Settings.LabelOptMdiaEnm) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptSlctEnm = \"" + getJavaScriptEncoded(Settings.LabelOptSlctEnm) + "\"" + Newline);
			buffer.Append(VariablePrefix + "LabelOptPrldEnm = \"" + getJavaScriptEncoded(Settings.LabelOptPrldEnm) + "\"" + Newline);

			// Return the result

			return buffer.ToString();

		}
	}
}
