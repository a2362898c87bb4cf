/*
 * Reads translated interface text for an album slide show out of a script string and copies it
 * into a language-settings object, and also turns the album's current language settings back into
 * script text. ScriptParseLanguageSettings walks a fixed list of keys, each formed by putting
 * "album" in front of a label name. It looks each key up in the script, passing the setting's
 * present value along, runs the result through one of two decoders and writes it back into the
 * caller's settings through ref. The reads run top to bottom, and LabelMdiaIndTip is the only
 * setting written twice, so its two lines must keep their order.
 * ScriptBuildLanguageSettings(string) hands the album's own albLanguageSettings field to an
 * overload that takes the settings by ref, together with the variable prefix.
 */
using System;
using System.Windows.Forms;

namespace Telvovik
{
    public partial class Album
    {
        // Parses a Script containing a Slide Show Language and
        // passes corresponding values to a collection of Language settings.
        void ScriptParseLanguageSettings(string Script, ref AlbumLanguageSettings Settings)
        {
            // Translate embedded strings to album scripting variables
            string Vari = "album";

            // This line must stay before the "LabelMdiaIndTip" read. It reads the older "LabelMedia" key into
            // LabelMdiaIndTip, and that read then uses this value as its fallback. If a script has
            // both keys, "LabelMdiaIndTip" wins. If it has only the older key, that value is kept.
            // If it has neither, the current value survives. Moving or removing this line means
            // scripts that carry only the older key lose that text.
            Settings.LabelMdiaIndTip  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelMedia",          1,   Settings.LabelMdiaIndTip)); // obsolete
            // The key looked up here is "album" + "BasicLabel", which gives "albumBasicLabel",
            // while the setting is named LabelBasic. Setting names and script key names are typed
            // separately on every line, so renaming a field never renames its script key, and
            // renaming a key in the string breaks scripts that use the old one.
            Settings.LabelBasic       = getJavaScriptDecoded(getScriptString(Script, Vari + "BasicLabel",          1,   Settings.LabelBasic));
            // This is another case where the field and the key differ: LabelBasicMsg is read from
            // "albumBasicMessage". When adding a setting, check the script's spelling of the key
            // rather than copying the field name.
            Settings.LabelBasicMsg    = getJavaScriptDecoded(getScriptString(Script, Vari + "BasicMessage",        1,   Settings.LabelBasicMsg));
            // The paired Prefix/Suffix entries, and the Midfix entries LabelIPixMidfix and LabelCtrMidfix, are
            // separate keys that wrap a value shown around them. Each half falls back on its own,
            // so a script may replace one half and keep the other.
            Settings.LabelCaptPrefix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelCaptPrefix",     1,   Settings.LabelCaptPrefix));
            // The current value of each setting is evaluated as an argument before the assignment
            // runs. Each statement therefore reads the old value and stores the new one in one
            // step, with no temporary variable and no effect on any other setting.
            Settings.LabelCaptSuffix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelCaptSuffix",     1,   Settings.LabelCaptSuffix));
            // The literal 1 is passed on every call in this method. A key added to the list should
            // pass the same 1 so that it is looked up the same way as its neighbours.
            Settings.LabelCNumPrefix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelCNumPrefix",     1,   Settings.LabelCNumPrefix));
            Settings.LabelCNumSuffix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelCNumSuffix",     1,   Settings.LabelCNumSuffix));
            // Each Prefix line is followed directly by its Suffix line. Keeping the two halves
            // adjacent makes a missing half easy to spot when a new pair is added or one is
            // renamed.
            Settings.LabelPagePrefix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelPagePrefix",     1,   Settings.LabelPagePrefix));
            Settings.LabelPageSuffix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelPageSuffix",     1,   Settings.LabelPageSuffix));
            Settings.LabelIFilPrefix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelIFilPrefix",     1,   Settings.LabelIFilPrefix));
            Settings.LabelIFilSuffix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelIFilSuffix",     1,   Settings.LabelIFilSuffix));
            Settings.LabelIPixPrefix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelIPixPrefix",     1,   Settings.LabelIPixPrefix));
            // IPix is the only group in this prefix/suffix block with a third, Midfix key, read
            // between its prefix and its suffix.
            Settings.LabelIPixMidfix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelIPixMidfix",     1,   Settings.LabelIPixMidfix));
            Settings.LabelIPixSuffix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelIPixSuffix",     1,   Settings.LabelIPixSuffix));
            Settings.LabelIBytPrefix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelIBytPrefix",     1,   Settings.LabelIBytPrefix));
            Settings.LabelIBytSuffix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelIBytSuffix",     1,   Settings.LabelIBytSuffix));
            Settings.LabelMFilPrefix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelMFilPrefix",     1,   Settings.LabelMFilPrefix));
            Settings.LabelMFilSuffix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelMFilSuffix",     1,   Settings.LabelMFilSuffix));
            Settings.LabelMBytPrefix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelMBytPrefix",     1,   Settings.LabelMBytPrefix));
            // The block from LabelCaptPrefix to this line reads seventeen keys, and every one of
            // them goes through the plain decoder, getJavaScriptDecoded.
            Settings.LabelMBytSuffix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelMBytSuffix",     1,   Settings.LabelMBytSuffix));
            // From here to LabelLast, the navigation labels are read in the order they sit on the
            // bar. These are the index side texts, first, previous, the counter pieces, next and
            // last. The counter is assembled from a prefix, a midfix and a suffix, so all three
            // need entries for a fully translated counter. A missing piece keeps its current text.
            Settings.LabelIndexLeft   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelIndexLeft",      1,   Settings.LabelIndexLeft));
            // LabelIndexLeft and LabelIndexRight are looked up as two separate keys. A script that
            // supplies only one of them changes only that setting.
            Settings.LabelIndexRight  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelIndexRight",     1,   Settings.LabelIndexRight));
            // LabelFirst, LabelPrevious, LabelNext and LabelLast use the plain decoder. The keys
            // LabelNBarFirTip, LabelNBarPreTip, LabelNBarNexTip and LabelNBarLasTip, read further
            // down, use the raw decoder instead, so the two sets are decoded differently.
            Settings.LabelFirst       = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelFirst",          1,   Settings.LabelFirst));
            Settings.LabelPrevious    = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelPrevious",       1,   Settings.LabelPrevious));
            // All three counter keys, LabelCtrPrefix, LabelCtrMidfix and LabelCtrSuffix, use the
            // plain decoder, the same as the other navigation labels around them.
            Settings.LabelCtrPrefix   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelCtrPrefix",      1,   Settings.LabelCtrPrefix));
            Settings.LabelCtrMidfix   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelCtrMidfix",      1,   Settings.LabelCtrMidfix));
            Settings.LabelCtrSuffix   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelCtrSuffix",      1,   Settings.LabelCtrSuffix));
            Settings.LabelNext        = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelNext",           1,   Settings.LabelNext));
            Settings.LabelLast        = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelLast",           1,   Settings.LabelLast));
            // The sharing entries, from here to LabelSharPagDes, come in index and page pairs, such as
            // IndTip with PagTip and IndSub with PagSub. Each key is independent, so translating
            // one of a pair does not change the other.
            Settings.LabelShareIndex  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelShareIndex",     1,   Settings.LabelShareIndex));
            // LabelShareIndex and LabelSharePage are plain labels. The Tip keys of the sharing
            // group further down are the ones that switch to the raw decoder.
            Settings.LabelSharePage   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelSharePage",      1,   Settings.LabelSharePage));
            Settings.LabelOptions     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptions",        1,   Settings.LabelOptions));
            // LabelShowStart and LabelShowStop are looked up one at a time, each with its own key,
            // so one can be replaced without the other.
            Settings.LabelShowStart   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelShowStart",      1,   Settings.LabelShowStart));
            Settings.LabelShowStop    = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelShowStop",       1,   Settings.LabelShowStop));
            // Tooltip entries such as this one go through getJavaScriptDecodedRaw, while plain
            // labels use getJavaScriptDecoded. The choice is made per key and does not follow a
            // naming rule strictly. When adding or moving a key, copy the decoder used by its
            // counterpart, or the decoded text may come out in a different form.
            Settings.LabelOptionsTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelOptionsTip",  1,   Settings.LabelOptionsTip));
            // LabelOptionsOff goes through the raw decoder, as LabelOptionsTip above it does. The
            // On and Off keys in the OBar block below use the plain decoder, so a similar name
            // does not mean the same decoder.
            Settings.LabelOptionsOff  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelOptionsOff",  1,   Settings.LabelOptionsOff));
            // LabelStatPrefix and LabelStatSuffix sit between the options tooltips and the sharing
            // tooltips in this list but use the plain decoder. Moving them into a neighbouring
            // group must not change their decoder.
            Settings.LabelStatPrefix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelStatPrefix",     1,   Settings.LabelStatPrefix));
            Settings.LabelStatSuffix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelStatSuffix",     1,   Settings.LabelStatSuffix));
            // Of the sharing keys, LabelSharIndTip and LabelSharPagTip are the only two that use
            // the raw decoder. The Sub, Bod, Tit and Des keys all use the plain one.
            Settings.LabelSharIndTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelSharIndTip",  1,   Settings.LabelSharIndTip));
            Settings.LabelSharPagTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelSharPagTip",  1,   Settings.LabelSharPagTip));
            Settings.LabelSharIndSub  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelSharIndSub",     1,   Settings.LabelSharIndSub));
            Settings.LabelSharPagSub  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelSharPagSub",     1,   Settings.LabelSharPagSub));
            Settings.LabelSharIndBod  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelSharIndBod",     1,   Settings.LabelSharIndBod));
            Settings.LabelSharPagBod  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelSharPagBod",     1,   Settings.LabelSharPagBod));
            // LabelSharPagTit and LabelSharPagDes have no Ind counterpart in this list, unlike the
            // Tip, Sub and Bod keys, which come as an Ind and Pag pair.
            Settings.LabelSharPagTit  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelSharPagTit",     1,   Settings.LabelSharPagTit));
            Settings.LabelSharPagDes  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelSharPagDes",     1,   Settings.LabelSharPagDes));
            // This is the second read of LabelMdiaIndTip, and its fallback is whatever the
            // "LabelMedia" read left in the setting. Unlike that read it decodes with getJavaScriptDecodedRaw. So the
            // final value is the decoded new key if that key is present. Otherwise it is that
            // read's result passed once more through the raw decoder. Keep this line after that read so
            // the newer key has the last word.
            Settings.LabelMdiaIndTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelMdiaIndTip",  1,   Settings.LabelMdiaIndTip));
            // LabelMdiaPagTip is read only once, with the raw decoder. Unlike LabelMdiaIndTip, no
            // older key is read into it first, so its order in the list does not matter.
            Settings.LabelMdiaPagTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelMdiaPagTip",  1,   Settings.LabelMdiaPagTip));
            // The five LabelMdiaTip keys, Pag, Img, Med, Pix and Byt, use the plain decoder even
            // though their names contain Tip. The decoder follows the key as written here, not its
            // name.
            Settings.LabelMdiaTipPag  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelMdiaTipPag",      1,   Settings.LabelMdiaTipPag));
            Settings.LabelMdiaTipImg  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelMdiaTipImg",      1,   Settings.LabelMdiaTipImg));
            Settings.LabelMdiaTipMed  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelMdiaTipMed",      1,   Settings.LabelMdiaTipMed));
            Settings.LabelMdiaTipPix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelMdiaTipPix",      1,   Settings.LabelMdiaTipPix));
            Settings.LabelMdiaTipByt  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelMdiaTipByt",      1,   Settings.LabelMdiaTipByt));
            // The six LabelNBar tip keys from here to LabelNBarIndTip all use the raw decoder.
            Settings.LabelNBarShoTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelNBarShoTip",   1,   Settings.LabelNBarShoTip));
            Settings.LabelNBarFirTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelNBarFirTip",   1,   Settings.LabelNBarFirTip));
            Settings.LabelNBarPreTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelNBarPreTip",   1,   Settings.LabelNBarPreTip));
            Settings.LabelNBarNexTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelNBarNexTip",   1,   Settings.LabelNBarNexTip));
            Settings.LabelNBarLasTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelNBarLasTip",   1,   Settings.LabelNBarLasTip));
            Settings.LabelNBarIndTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelNBarIndTip",   1,   Settings.LabelNBarIndTip));
            // The zoom bar labels run from here to LabelZBar200Tip, mostly as a label followed by its
            // tooltip. The label uses the plain decoder and the tooltip the raw one. LabelZBarTal
            // and LabelZBarWid have no tooltip key in this list.
            Settings.LabelZBarFit     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBarFit",        1,   Settings.LabelZBarFit));
            // The key looked up here is "album" + "LabelZBarFitTip", which gives
            // "albumLabelZBarFitTip". It is read straight after its label, LabelZBarFit, and each
            // ZBar label with a tooltip keeps this label-then-tip order.
            Settings.LabelZBarFitTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelZBarFitTip",   1,   Settings.LabelZBarFitTip));
            Settings.LabelZBarFil     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBarFil",        1,   Settings.LabelZBarFil));
            Settings.LabelZBarFilTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelZBarFilTip",   1,   Settings.LabelZBarFilTip));
            Settings.LabelZBarStr     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBarStr",        1,   Settings.LabelZBarStr));
            Settings.LabelZBarStrTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelZBarStrTip",   1,   Settings.LabelZBarStrTip));
            Settings.LabelZBarRed     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBarRed",        1,   Settings.LabelZBarRed));
            Settings.LabelZBarRedTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelZBarRedTip",   1,   Settings.LabelZBarRedTip));
            Settings.LabelZBarPer     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBarPer",        1,   Settings.LabelZBarPer));
            Settings.LabelZBarPerTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelZBarPerTip",   1,   Settings.LabelZBarPerTip));
            Settings.LabelZBarSma     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBarSma",        1,   Settings.LabelZBarSma));
            Settings.LabelZBarSmaTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelZBarSmaTip",   1,   Settings.LabelZBarSmaTip));
            Settings.LabelZBarBig     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBarBig",        1,   Settings.LabelZBarBig));
            Settings.LabelZBarBigTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelZBarBigTip",   1,   Settings.LabelZBarBigTip));
            Settings.LabelZBarTal     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBarTal",        1,   Settings.LabelZBarTal));
            Settings.LabelZBarWid     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBarWid",        1,   Settings.LabelZBarWid));
            // The digits are part of the key text, so the key is "albumLabelZBar050" with its
            // leading zero. A script that writes "albumLabelZBar50" does not match this key.
            Settings.LabelZBar050     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBar050",        1,   Settings.LabelZBar050));
            Settings.LabelZBar050Tip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelZBar050Tip",   1,   Settings.LabelZBar050Tip));
            Settings.LabelZBar100     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBar100",        1,   Settings.LabelZBar100));
            Settings.LabelZBar100Tip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelZBar100Tip",   1,   Settings.LabelZBar100Tip));
            Settings.LabelZBar200     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelZBar200",        1,   Settings.LabelZBar200));
            Settings.LabelZBar200Tip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelZBar200Tip",   1,   Settings.LabelZBar200Tip));
            // LabelQBarInd is followed by its raw-decoded tip, LabelQBarIndTip. LabelQBarPag, read
            // next, has no tip key in this list.
            Settings.LabelQBarInd     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelQBarInd",        1,   Settings.LabelQBarInd));
            Settings.LabelQBarIndTip  = getJavaScriptDecodedRaw(getScriptString(Script, Vari + "LabelQBarIndTip",   1,   Settings.LabelQBarIndTip));
            Settings.LabelQBarPag     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelQBarPag",        1,   Settings.LabelQBarPag));
            // The OBar labels run from here to LabelOBarScrOff. Each feature, Cap, Nav, Zoo, Qua and Scr,
            // has a name followed by On and Off texts, plus the shared LabelOBarOn and
            // LabelOBarOff above them. All of them use the plain decoder.
            Settings.LabelOBarOn      = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarOn",         1,   Settings.LabelOBarOn));
            // LabelOBarOn and LabelOBarOff are read before the per-feature keys and are stored in
            // their own fields. Setting them has no effect on fields such as LabelOBarCapOn.
            Settings.LabelOBarOff     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarOff",        1,   Settings.LabelOBarOff));
            Settings.LabelOBarCap     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarCap",        1,   Settings.LabelOBarCap));
            Settings.LabelOBarCapOn   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarCapOn",      1,   Settings.LabelOBarCapOn));
            Settings.LabelOBarCapOff  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarCapOff",     1,   Settings.LabelOBarCapOff));
            Settings.LabelOBarNav     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarNav",        1,   Settings.LabelOBarNav));
            Settings.LabelOBarNavOn   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarNavOn",      1,   Settings.LabelOBarNavOn));
            Settings.LabelOBarNavOff  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarNavOff",     1,   Settings.LabelOBarNavOff));
            Settings.LabelOBarZoo     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarZoo",        1,   Settings.LabelOBarZoo));
            Settings.LabelOBarZooOn   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarZooOn",      1,   Settings.LabelOBarZooOn));
            Settings.LabelOBarZooOff  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarZooOff",     1,   Settings.LabelOBarZooOff));
            Settings.LabelOBarQua     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarQua",        1,   Settings.LabelOBarQua));
            Settings.LabelOBarQuaOn   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarQuaOn",      1,   Settings.LabelOBarQuaOn));
            Settings.LabelOBarQuaOff  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarQuaOff",     1,   Settings.LabelOBarQuaOff));
            Settings.LabelOBarScr     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarScr",        1,   Settings.LabelOBarScr));
            Settings.LabelOBarScrOn   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarScrOn",      1,   Settings.LabelOBarScrOn));
            Settings.LabelOBarScrOff  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOBarScrOff",     1,   Settings.LabelOBarScrOff));
            // From LabelOptMore through LabelOptPrldEnm at the end of the method, every key uses
            // the plain decoder, getJavaScriptDecoded.
            Settings.LabelOptMore     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptMore",        1,   Settings.LabelOptMore));
            Settings.LabelOptLess     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLess",        1,   Settings.LabelOptLess));
            // LabelOptThm comes first, followed by the four keys that extend its name: Thm, Set,
            // Sty and Def. New keys in a group belong next to the others that share their stem.
            Settings.LabelOptThm      = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptThm",         1,   Settings.LabelOptThm));
            Settings.LabelOptThmThm   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptThmThm",      1,   Settings.LabelOptThmThm));
            Settings.LabelOptThmSet   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptThmSet",      1,   Settings.LabelOptThmSet));
            Settings.LabelOptThmSty   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptThmSty",      1,   Settings.LabelOptThmSty));
            Settings.LabelOptThmDef   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptThmDef",      1,   Settings.LabelOptThmDef));
            // LabelOptLay is followed by twenty-two keys that share its stem, from LabelOptLayInd
            // to LabelOptLayOptl. Several of them reuse the short names of the keys above, such as
            // Capt, CNum, IFil, IPix, IByt, MFil, MByt, NBar, ZBar, QBar and OBar.
            Settings.LabelOptLay      = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLay",         1,   Settings.LabelOptLay));
            Settings.LabelOptLayInd   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayInd",      1,   Settings.LabelOptLayInd));
            Settings.LabelOptLayPag   = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayPag",      1,   Settings.LabelOptLayPag));
            Settings.LabelOptLayTitl  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayTitl",     1,   Settings.LabelOptLayTitl));
            Settings.LabelOptLayDesc  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayDesc",     1,   Settings.LabelOptLayDesc));
            Settings.LabelOptLayExit  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayExit",     1,   Settings.LabelOptLayExit));
            Settings.LabelOptLayCapt  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayCapt",     1,   Settings.LabelOptLayCapt));
            Settings.LabelOptLayCNum  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayCNum",     1,   Settings.LabelOptLayCNum));
            Settings.LabelOptLayPNum  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayPNum",     1,   Settings.LabelOptLayPNum));
            Settings.LabelOptLayIFil  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayIFil",     1,   Settings.LabelOptLayIFil));
            Settings.LabelOptLayIPix  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayIPix",     1,   Settings.LabelOptLayIPix));
            Settings.LabelOptLayIByt  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayIByt",     1,   Settings.LabelOptLayIByt));
            Settings.LabelOptLayMFil  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayMFil",     1,   Settings.LabelOptLayMFil));
            Settings.LabelOptLayMByt  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayMByt",     1,   Settings.LabelOptLayMByt));
            Settings.LabelOptLayNBar  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayNBar",     1,   Settings.LabelOptLayNBar));
            Settings.LabelOptLayZBar  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayZBar",     1,   Settings.LabelOptLayZBar));
            Settings.LabelOptLayQBar  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayQBar",     1,   Settings.LabelOptLayQBar));
            Settings.LabelOptLayOBar  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayOBar",     1,   Settings.LabelOptLayOBar));
            Settings.LabelOptLayScrl  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayScrl",     1,   Settings.LabelOptLayScrl));
            // LabelOptLayMTip and LabelOptLayLTip use the plain decoder despite the Tip in their
            // names, in line with the rest of this final block.
            Settings.LabelOptLayMTip  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayMTip",     1,   Settings.LabelOptLayMTip));
            Settings.LabelOptLayLTip  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayLTip",     1,   Settings.LabelOptLayLTip));
            Settings.LabelOptLayShrl  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayShrl",     1,   Settings.LabelOptLayShrl));
            Settings.LabelOptLayOptl  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptLayOptl",     1,   Settings.LabelOptLayOptl));
            // The LabelOptInd and LabelOptPag groups share the Qual, Mdia, Zoom and Prct keys.
            // LabelOptInd also has Slct, Wdth and Hght, and LabelOptPag has Prld.
            Settings.LabelOptInd      = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptInd",         1,   Settings.LabelOptInd));
            Settings.LabelOptIndQual  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptIndQual",     1,   Settings.LabelOptIndQual));
            Settings.LabelOptIndMdia  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptIndMdia",     1,   Settings.LabelOptIndMdia));
            Settings.LabelOptIndSlct  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptIndSlct",     1,   Settings.LabelOptIndSlct));
            Settings.LabelOptIndZoom  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptIndZoom",     1,   Settings.LabelOptIndZoom));
            Settings.LabelOptIndPrct  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptIndPrct",     1,   Settings.LabelOptIndPrct));
            Settings.LabelOptIndWdth  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptIndWdth",     1,   Settings.LabelOptIndWdth));
            Settings.LabelOptIndHght  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptIndHght",     1,   Settings.LabelOptIndHght));
            Settings.LabelOptPag      = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptPag",         1,   Settings.LabelOptPag));
            Settings.LabelOptPagQual  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptPagQual",     1,   Settings.LabelOptPagQual));
            Settings.LabelOptPagMdia  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptPagMdia",     1,   Settings.LabelOptPagMdia));
            Settings.LabelOptPagPrld  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptPagPrld",     1,   Settings.LabelOptPagPrld));
            Settings.LabelOptPagZoom  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptPagZoom",     1,   Settings.LabelOptPagZoom));
            Settings.LabelOptPagPrct  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptPagPrct",     1,   Settings.LabelOptPagPrct));
            // LabelOptTip is a different key from LabelOptionsTip, which was read earlier with the
            // raw decoder. This one uses the plain decoder, so the two must not be mixed up when
            // editing.
            Settings.LabelOptTip      = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptTip",         1,   Settings.LabelOptTip));
            // The numbered keys LabelOptTip1 to LabelOptTip7 are listed one by one, not built in a
            // loop. An eighth entry would need its own line here and its own field in
            // AlbumLanguageSettings.
            Settings.LabelOptTip1     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptTip1",        1,   Settings.LabelOptTip1));
            Settings.LabelOptTip2     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptTip2",        1,   Settings.LabelOptTip2));
            Settings.LabelOptTip3     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptTip3",        1,   Settings.LabelOptTip3));
            Settings.LabelOptTip4     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptTip4",        1,   Settings.LabelOptTip4));
            Settings.LabelOptTip5     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptTip5",        1,   Settings.LabelOptTip5));
            Settings.LabelOptTip6     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptTip6",        1,   Settings.LabelOptTip6));
            Settings.LabelOptTip7     = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptTip7",        1,   Settings.LabelOptTip7));
            // The three Enm keys reuse the sub-key names Mdia, Slct and Prld from the LabelOptInd
            // and LabelOptPag groups above, each with Enm added.
            Settings.LabelOptMdiaEnm  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptMdiaEnm",     1,   Settings.LabelOptMdiaEnm));
            Settings.LabelOptSlctEnm  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptSlctEnm",     1,   Settings.LabelOptSlctEnm));
            // This is the last read. The method returns nothing, so its only result is the changed
            // members of the caller's Settings, reached through ref.
            Settings.LabelOptPrldEnm  = getJavaScriptDecoded(getScriptString(Script, Vari + "LabelOptPrldEnm",     1,   Settings.LabelOptPrldEnm));
        }

        // Compiles a Scripting Version of the Current Album Language Settings 
        string ScriptBuildLanguageSettings(string VariablePrefix)
        {
            // Passing albLanguageSettings by ref gives the overload the album's own field rather
            // than a local variable, so it works from the album's current settings. The parser
            // above only looks for names built from "album", so script text made with a different
            // VariablePrefix would need matching names for ScriptParseLanguageSettings to read it
            // back.
            return ScriptBuildLanguageSettings(ref albLanguageSettings, VariablePrefix);
        }
    }
}
