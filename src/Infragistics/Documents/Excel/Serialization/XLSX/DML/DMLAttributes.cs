namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Attribute and prefix name constants shared by the element readers and writers. Each value
	/// must match the name in the markup exactly, including case, because readers compare names to
	/// these strings with an exact switch.
	/// </summary>
	internal class DMLAttributes
	{
				/// <summary>
		/// attribute constant "a"
		/// </summary>
		internal const string a = "a";

				/// <summary>
		/// attribute constant "accent1"
		/// </summary>
		internal const string accent1 = "accent1";

				/// <summary>
		/// attribute constant "accent2"
		/// </summary>
		internal const string accent2 = "accent2";

				/// <summary>
		/// attribute constant "accent3"
		/// </summary>
		internal const string accent3 = "accent3";

				/// <summary>
		/// attribute constant "accent4"
		/// </summary>
		internal const string accent4 = "accent4";

				/// <summary>
		/// attribute constant "accent5"
		/// </summary>
		internal const string accent5 = "accent5";

				/// <summary>
		/// attribute constant "accent6"
		/// </summary>
		internal const string accent6 = "accent6";

				/// <summary>
		/// attribute constant "action"
		/// </summary>
		internal const string action = "action";

				/// <summary>
		/// attribute constant "algn"
		/// </summary>
		internal const string algn = "algn";

				/// <summary>
		/// attribute constant "altLang"
		/// </summary>
		internal const string altLang = "altLang";

				/// <summary>
		/// attribute constant "amt"
		/// </summary>
		internal const string amt = "amt";

				/// <summary>
		/// attribute constant "anchor"
		/// </summary>
		internal const string anchor = "anchor";

				/// <summary>
		/// attribute constant "anchorCtr"
		/// </summary>
		internal const string anchorCtr = "anchorCtr";

				/// <summary>
		/// attribute constant "ang"
		/// </summary>
		internal const string ang = "ang";

				/// <summary>
		/// attribute constant "animBg"
		/// </summary>
		internal const string animBg = "animBg";

				/// <summary>
		/// attribute constant "b"
		/// </summary>
		internal const string b = "b";

				/// <summary>
		/// attribute constant "bandCol"
		/// </summary>
		internal const string bandCol = "bandCol";

				/// <summary>
		/// attribute constant "bandRow"
		/// </summary>
		internal const string bandRow = "bandRow";

				/// <summary>
		/// attribute constant "baseline"
		/// </summary>
		internal const string baseline = "baseline";

				/// <summary>
		/// attribute constant "bg1"
		/// </summary>
		internal const string bg1 = "bg1";

				/// <summary>
		/// attribute constant "bg2"
		/// </summary>
		internal const string bg2 = "bg2";

				/// <summary>
		/// attribute constant "bIns"
		/// </summary>
		internal const string bIns = "bIns";

				/// <summary>
		/// attribute constant "bld"
		/// </summary>
		internal const string bld = "bld";

				/// <summary>
		/// attribute constant "bldStep"
		/// </summary>
		internal const string bldStep = "bldStep";

				/// <summary>
		/// attribute constant "blend"
		/// </summary>
		internal const string blend = "blend";

				/// <summary>
		/// attribute constant "blurRad"
		/// </summary>
		internal const string blurRad = "blurRad";

				/// <summary>
		/// attribute constant "bmk"
		/// </summary>
		internal const string bmk = "bmk";

				/// <summary>
		/// attribute constant "bright"
		/// </summary>
		internal const string bright = "bright";

				/// <summary>
		/// attribute constant "builtIn"
		/// </summary>
		internal const string builtIn = "builtIn";

				/// <summary>
		/// attribute constant "bwMode"
		/// </summary>
		internal const string bwMode = "bwMode";

				/// <summary>
		/// attribute constant "cap"
		/// </summary>
		internal const string cap = "cap";

				/// <summary>
		/// attribute constant "categoryIdx"
		/// </summary>
		internal const string categoryIdx = "categoryIdx";

				/// <summary>
		/// attribute constant "char"
		/// </summary>
		internal const string @char = "char";

				/// <summary>
		/// attribute constant "charset"
		/// </summary>
		internal const string charset = "charset";

				/// <summary>
		/// attribute constant "cmpd"
		/// </summary>
		internal const string cmpd = "cmpd";

				/// <summary>
		/// attribute constant "compatLnSpc"
		/// </summary>
		internal const string compatLnSpc = "compatLnSpc";

				/// <summary>
		/// attribute constant "contourW"
		/// </summary>
		internal const string contourW = "contourW";

				/// <summary>
		/// attribute constant "contrast"
		/// </summary>
		internal const string contrast = "contrast";

				/// <summary>
		/// attribute constant "cstate"
		/// </summary>
		internal const string cstate = "cstate";

				/// <summary>
		/// attribute constant "cx"
		/// </summary>
		internal const string cx = "cx";

				/// <summary>
		/// attribute constant "cy"
		/// </summary>
		internal const string cy = "cy";

				/// <summary>
		/// attribute constant "d"
		/// </summary>
		internal const string d = "d";

				/// <summary>
		/// attribute constant "def"
		/// </summary>
		internal const string def = "def";

				/// <summary>
		/// attribute constant "defTabSz"
		/// </summary>
		internal const string defTabSz = "defTabSz";

				/// <summary>
		/// attribute constant "descr"
		/// </summary>
		internal const string descr = "descr";

				/// <summary>
		/// attribute constant "dir"
		/// </summary>
		internal const string dir = "dir";

				/// <summary>
		/// attribute constant "dirty"
		/// </summary>
		internal const string dirty = "dirty";

				/// <summary>
		/// attribute constant "dist"
		/// </summary>
		internal const string dist = "dist";

				/// <summary>
		/// attribute constant "dpi"
		/// </summary>
		internal const string dpi = "dpi";

				/// <summary>
		/// attribute constant "dx"
		/// </summary>
		internal const string dx = "dx";

				/// <summary>
		/// attribute constant "dy"
		/// </summary>
		internal const string dy = "dy";

				/// <summary>
		/// attribute constant "dz"
		/// </summary>
		internal const string dz = "dz";

				/// <summary>
		/// attribute constant "eaLnBrk"
		/// </summary>
		internal const string eaLnBrk = "eaLnBrk";

				/// <summary>
		/// attribute constant "endA"
		/// </summary>
		internal const string endA = "endA";

				/// <summary>
		/// attribute constant "endPos"
		/// </summary>
		internal const string endPos = "endPos";

				/// <summary>
		/// attribute constant "endSnd"
		/// </summary>
		internal const string endSnd = "endSnd";

				/// <summary>
		/// attribute constant "err"
		/// </summary>
		internal const string err = "err";

				/// <summary>
		/// attribute constant "extrusionH"
		/// </summary>
		internal const string extrusionH = "extrusionH";

				/// <summary>
		/// attribute constant "extrusionOk"
		/// </summary>
		internal const string extrusionOk = "extrusionOk";

				/// <summary>
		/// attribute constant "fadeDir"
		/// </summary>
		internal const string fadeDir = "fadeDir";

				/// <summary>
		/// attribute constant "fill"
		/// </summary>
		internal const string fill = "fill";

				/// <summary>
		/// attribute constant "firstCol"
		/// </summary>
		internal const string firstCol = "firstCol";

				/// <summary>
		/// attribute constant "firstRow"
		/// </summary>
		internal const string firstRow = "firstRow";

				/// <summary>
		/// attribute constant "flip"
		/// </summary>
		internal const string flip = "flip";

				/// <summary>
		/// attribute constant "flipH"
		/// </summary>
		internal const string flipH = "flipH";

				/// <summary>
		/// attribute constant "flipV"
		/// </summary>
		internal const string flipV = "flipV";

				/// <summary>
		/// attribute constant "fmla"
		/// </summary>
		internal const string fmla = "fmla";

				/// <summary>
		/// attribute constant "folHlink"
		/// </summary>
		internal const string folHlink = "folHlink";

				/// <summary>
		/// attribute constant "fontAlgn"
		/// </summary>
		internal const string fontAlgn = "fontAlgn";

				/// <summary>
		/// attribute constant "fontScale"
		/// </summary>
		internal const string fontScale = "fontScale";

				/// <summary>
		/// attribute constant "forceAA"
		/// </summary>
		internal const string forceAA = "forceAA";

				/// <summary>
		/// attribute constant "fov"
		/// </summary>
		internal const string fov = "fov";

				/// <summary>
		/// attribute constant "fromWordArt"
		/// </summary>
		internal const string fromWordArt = "fromWordArt";

				/// <summary>
		/// attribute constant "g"
		/// </summary>
		internal const string g = "g";

				/// <summary>
		/// attribute constant "gdRefAng"
		/// </summary>
		internal const string gdRefAng = "gdRefAng";

				/// <summary>
		/// attribute constant "gdRefR"
		/// </summary>
		internal const string gdRefR = "gdRefR";

				/// <summary>
		/// attribute constant "gdRefX"
		/// </summary>
		internal const string gdRefX = "gdRefX";

				/// <summary>
		/// attribute constant "gdRefY"
		/// </summary>
		internal const string gdRefY = "gdRefY";

				/// <summary>
		/// attribute constant "gridSpan"
		/// </summary>
		internal const string gridSpan = "gridSpan";

				/// <summary>
		/// attribute constant "grow"
		/// </summary>
		internal const string grow = "grow";

				/// <summary>
		/// attribute constant "h"
		/// </summary>
		internal const string h = "h";

				/// <summary>
		/// attribute constant "hangingPunct"
		/// </summary>
		internal const string hangingPunct = "hangingPunct";

				/// <summary>
		/// attribute constant "hidden"
		/// </summary>
		internal const string hidden = "hidden";

				/// <summary>
		/// attribute constant "highlightClick"
		/// </summary>
		internal const string highlightClick = "highlightClick";

				/// <summary>
		/// attribute constant "history"
		/// </summary>
		internal const string history = "history";

				/// <summary>
		/// attribute constant "hlink"
		/// </summary>
		internal const string hlink = "hlink";

				/// <summary>
		/// attribute constant "hMerge"
		/// </summary>
		internal const string hMerge = "hMerge";

				/// <summary>
		/// attribute constant "horzOverflow"
		/// </summary>
		internal const string horzOverflow = "horzOverflow";

				/// <summary>
		/// attribute constant "hR"
		/// </summary>
		internal const string hR = "hR";

				/// <summary>
		/// attribute constant "hue"
		/// </summary>
		internal const string hue = "hue";

				/// <summary>
		/// attribute constant "i"
		/// </summary>
		internal const string i = "i";

				/// <summary>
		/// attribute constant "id"
		/// </summary>
		internal const string id = "id";

				/// <summary>
		/// attribute constant "idx"
		/// </summary>
		internal const string idx = "idx";

				/// <summary>
		/// attribute constant "indent"
		/// </summary>
		internal const string indent = "indent";

				/// <summary>
		/// attribute constant "invalidUrl"
		/// </summary>
		internal const string invalidUrl = "invalidUrl";

				/// <summary>
		/// attribute constant "kern"
		/// </summary>
		internal const string kern = "kern";

				/// <summary>
		/// attribute constant "kumimoji"
		/// </summary>
		internal const string kumimoji = "kumimoji";

				/// <summary>
		/// attribute constant "kx"
		/// </summary>
		internal const string kx = "kx";

				/// <summary>
		/// attribute constant "ky"
		/// </summary>
		internal const string ky = "ky";

				/// <summary>
		/// attribute constant "l"
		/// </summary>
		internal const string l = "l";

				/// <summary>
		/// attribute constant "lang"
		/// </summary>
		internal const string lang = "lang";

				/// <summary>
		/// attribute constant "lastClr"
		/// </summary>
		internal const string lastClr = "lastClr";

				/// <summary>
		/// attribute constant "lastCol"
		/// </summary>
		internal const string lastCol = "lastCol";

				/// <summary>
		/// attribute constant "lastRow"
		/// </summary>
		internal const string lastRow = "lastRow";

				/// <summary>
		/// attribute constant "lat"
		/// </summary>
		internal const string lat = "lat";

				/// <summary>
		/// attribute constant "latinLnBrk"
		/// </summary>
		internal const string latinLnBrk = "latinLnBrk";

				/// <summary>
		/// attribute constant "len"
		/// </summary>
		internal const string len = "len";

				/// <summary>
		/// attribute constant "lim"
		/// </summary>
		internal const string lim = "lim";

				/// <summary>
		/// attribute constant "lIns"
		/// </summary>
		internal const string lIns = "lIns";

				/// <summary>
		/// attribute constant "lnSpcReduction"
		/// </summary>
		internal const string lnSpcReduction = "lnSpcReduction";

				/// <summary>
		/// attribute constant "lon"
		/// </summary>
		internal const string lon = "lon";

				/// <summary>
		/// attribute constant "lum"
		/// </summary>
		internal const string lum = "lum";

				/// <summary>
		/// attribute constant "lvl"
		/// </summary>
		internal const string lvl = "lvl";

				/// <summary>
		/// attribute constant "marB"
		/// </summary>
		internal const string marB = "marB";

				/// <summary>
		/// attribute constant "marL"
		/// </summary>
		internal const string marL = "marL";

				/// <summary>
		/// attribute constant "marR"
		/// </summary>
		internal const string marR = "marR";

				/// <summary>
		/// attribute constant "marT"
		/// </summary>
		internal const string marT = "marT";

				/// <summary>
		/// attribute constant "maxAng"
		/// </summary>
		internal const string maxAng = "maxAng";

				/// <summary>
		/// attribute constant "maxR"
		/// </summary>
		internal const string maxR = "maxR";

				/// <summary>
		/// attribute constant "maxX"
		/// </summary>
		internal const string maxX = "maxX";

				/// <summary>
		/// attribute constant "maxY"
		/// </summary>
		internal const string maxY = "maxY";

				/// <summary>
		/// attribute constant "minAng"
		/// </summary>
		internal const string minAng = "minAng";

				/// <summary>
		/// attribute constant "minR"
		/// </summary>
		internal const string minR = "minR";

				/// <summary>
		/// attribute constant "minX"
		/// </summary>
		internal const string minX = "minX";

				/// <summary>
		/// attribute constant "minY"
		/// </summary>
		internal const string minY = "minY";

				/// <summary>
		/// attribute constant "n"
		/// </summary>
		internal const string n = "n";

				/// <summary>
		/// attribute constant "name"
		/// </summary>
		internal const string name = "name";

				/// <summary>
		/// attribute constant "noChangeAspect"
		/// </summary>
		internal const string noChangeAspect = "noChangeAspect";

				/// <summary>
		/// attribute constant "noCrop"
		/// </summary>
		internal const string noCrop = "noCrop";

				/// <summary>
		/// attribute constant "noDrilldown"
		/// </summary>
		internal const string noDrilldown = "noDrilldown";

				/// <summary>
		/// attribute constant "noGrp"
		/// </summary>
		internal const string noGrp = "noGrp";

				/// <summary>
		/// attribute constant "noMove"
		/// </summary>
		internal const string noMove = "noMove";

				/// <summary>
		/// attribute constant "noProof"
		/// </summary>
		internal const string noProof = "noProof";

				/// <summary>
		/// attribute constant "noResize"
		/// </summary>
		internal const string noResize = "noResize";

				/// <summary>
		/// attribute constant "normalizeH"
		/// </summary>
		internal const string normalizeH = "normalizeH";

				/// <summary>
		/// attribute constant "noRot"
		/// </summary>
		internal const string noRot = "noRot";

				/// <summary>
		/// attribute constant "noSelect"
		/// </summary>
		internal const string noSelect = "noSelect";

				/// <summary>
		/// attribute constant "noTextEdit"
		/// </summary>
		internal const string noTextEdit = "noTextEdit";

				/// <summary>
		/// attribute constant "noUngrp"
		/// </summary>
		internal const string noUngrp = "noUngrp";

				/// <summary>
		/// attribute constant "numCol"
		/// </summary>
		internal const string numCol = "numCol";

				/// <summary>
		/// attribute constant "panose"
		/// </summary>
		internal const string panose = "panose";

				/// <summary>
		/// attribute constant "path"
		/// </summary>
		internal const string path = "path";

				/// <summary>
		/// attribute constant "pitchFamily"
		/// </summary>
		internal const string pitchFamily = "pitchFamily";

				/// <summary>
		/// attribute constant "pos"
		/// </summary>
		internal const string pos = "pos";

				/// <summary>
		/// attribute constant "preferRelativeResize"
		/// </summary>
		internal const string preferRelativeResize = "preferRelativeResize";

				/// <summary>
		/// attribute constant "prst"
		/// </summary>
		internal const string prst = "prst";

				/// <summary>
		/// attribute constant "prstMaterial"
		/// </summary>
		internal const string prstMaterial = "prstMaterial";

				/// <summary>
		/// attribute constant "r"
		/// </summary>
		internal const string r = "r";

				/// <summary>
		/// attribute constant "rad"
		/// </summary>
		internal const string rad = "rad";

				/// <summary>
		/// attribute constant "ref"
		/// </summary>
		internal const string @ref = "ref";

				/// <summary>
		/// attribute constant "rev"
		/// </summary>
		internal const string rev = "rev";

				/// <summary>
		/// attribute constant "rig"
		/// </summary>
		internal const string rig = "rig";

				/// <summary>
		/// attribute constant "rIns"
		/// </summary>
		internal const string rIns = "rIns";

				/// <summary>
		/// attribute constant "rot"
		/// </summary>
		internal const string rot = "rot";

				/// <summary>
		/// attribute constant "rotWithShape"
		/// </summary>
		internal const string rotWithShape = "rotWithShape";

				/// <summary>
		/// attribute constant "rowSpan"
		/// </summary>
		internal const string rowSpan = "rowSpan";

				/// <summary>
		/// attribute constant "rtl"
		/// </summary>
		internal const string rtl = "rtl";

				/// <summary>
		/// attribute constant "rtlCol"
		/// </summary>
		internal const string rtlCol = "rtlCol";

				/// <summary>
		/// attribute constant "sat"
		/// </summary>
		internal const string sat = "sat";

				/// <summary>
		/// attribute constant "scaled"
		/// </summary>
		internal const string scaled = "scaled";

				/// <summary>
		/// attribute constant "script"
		/// </summary>
		internal const string script = "script";

				/// <summary>
		/// attribute constant "seriesIdx"
		/// </summary>
		internal const string seriesIdx = "seriesIdx";

				/// <summary>
		/// attribute constant "smtClean"
		/// </summary>
		internal const string smtClean = "smtClean";

				/// <summary>
		/// attribute constant "smtId"
		/// </summary>
		internal const string smtId = "smtId";

				/// <summary>
		/// attribute constant "sp"
		/// </summary>
		internal const string sp = "sp";

				/// <summary>
		/// attribute constant "spc"
		/// </summary>
		internal const string spc = "spc";

				/// <summary>
		/// attribute constant "spcCol"
		/// </summary>
		internal const string spcCol = "spcCol";

				/// <summary>
		/// attribute constant "spcFirstLastPara"
		/// </summary>
		internal const string spcFirstLastPara = "spcFirstLastPara";

				/// <summary>
		/// attribute constant "stA"
		/// </summary>
		internal const string stA = "stA";

				/// <summary>
		/// attribute constant "stAng"
		/// </summary>
		internal const string stAng = "stAng";

				/// <summary>
		/// attribute constant "startAt"
		/// </summary>
		internal const string startAt = "startAt";

				/// <summary>
		/// attribute constant "stPos"
		/// </summary>
		internal const string stPos = "stPos";

				/// <summary>
		/// attribute constant "strike"
		/// </summary>
		internal const string strike = "strike";

				/// <summary>
		/// attribute constant "stroke"
		/// </summary>
		internal const string stroke = "stroke";

				/// <summary>
		/// attribute constant "styleId"
		/// </summary>
		internal const string styleId = "styleId";

				/// <summary>
		/// attribute constant "styleName"
		/// </summary>
		internal const string styleName = "styleName";

				/// <summary>
		/// attribute constant "swAng"
		/// </summary>
		internal const string swAng = "swAng";

				/// <summary>
		/// attribute constant "sx"
		/// </summary>
		internal const string sx = "sx";

				/// <summary>
		/// attribute constant "sy"
		/// </summary>
		internal const string sy = "sy";

				/// <summary>
		/// attribute constant "sz"
		/// </summary>
		internal const string sz = "sz";

				/// <summary>
		/// attribute constant "t"
		/// </summary>
		internal const string t = "t";

				/// <summary>
		/// attribute constant "tgtFrame"
		/// </summary>
		internal const string tgtFrame = "tgtFrame";

				/// <summary>
		/// attribute constant "thresh"
		/// </summary>
		internal const string thresh = "thresh";

				/// <summary>
		/// attribute constant "time"
		/// </summary>
		internal const string time = "time";

				/// <summary>
		/// attribute constant "tIns"
		/// </summary>
		internal const string tIns = "tIns";

				/// <summary>
		/// attribute constant "tooltip"
		/// </summary>
		internal const string tooltip = "tooltip";

				/// <summary>
		/// attribute constant "track"
		/// </summary>
		internal const string track = "track";

				/// <summary>
		/// attribute constant "tx"
		/// </summary>
		internal const string tx = "tx";

				/// <summary>
		/// attribute constant "tx1"
		/// </summary>
		internal const string tx1 = "tx1";

				/// <summary>
		/// attribute constant "tx2"
		/// </summary>
		internal const string tx2 = "tx2";

				/// <summary>
		/// attribute constant "txBox"
		/// </summary>
		internal const string txBox = "txBox";

				/// <summary>
		/// attribute constant "ty"
		/// </summary>
		internal const string ty = "ty";

				/// <summary>
		/// attribute constant "type"
		/// </summary>
		internal const string type = "type";

				/// <summary>
		/// attribute constant "typeface"
		/// </summary>
		internal const string typeface = "typeface";

				/// <summary>
		/// attribute constant "u"
		/// </summary>
		internal const string u = "u";

				/// <summary>
		/// attribute constant "upright"
		/// </summary>
		internal const string upright = "upright";

				/// <summary>
		/// attribute constant "uri"
		/// </summary>
		internal const string uri = "uri";

				/// <summary>
		/// attribute constant "useA"
		/// </summary>
		internal const string useA = "useA";

				/// <summary>
		/// attribute constant "val"
		/// </summary>
		internal const string val = "val";

				/// <summary>
		/// attribute constant "vert"
		/// </summary>
		internal const string vert = "vert";

				/// <summary>
		/// attribute constant "vertOverflow"
		/// </summary>
		internal const string vertOverflow = "vertOverflow";

				/// <summary>
		/// attribute constant "vMerge"
		/// </summary>
		internal const string vMerge = "vMerge";

				/// <summary>
		/// attribute constant "w"
		/// </summary>
		internal const string w = "w";

				/// <summary>
		/// attribute constant "wR"
		/// </summary>
		internal const string wR = "wR";

				/// <summary>
		/// attribute constant "wrap"
		/// </summary>
		internal const string wrap = "wrap";

				/// <summary>
		/// attribute constant "x"
		/// </summary>
		internal const string x = "x";

				/// <summary>
		/// attribute constant "y"
		/// </summary>
		internal const string y = "y";

				/// <summary>
		/// attribute constant "z"
		/// </summary>
		internal const string z = "z";

				/// <summary>
		/// attribute constant "zoom"
		/// </summary>
		internal const string zoom = "zoom";
	}
}
