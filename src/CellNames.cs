/*
 * Holds fixed tables of cell names, one public static string array per group of related cells. The
 * arrays have no other key, so a name is found by its position in its group's array. Slots with no
 * name hold a numeric string instead. The arrays are static and not read-only, so any code that
 * writes to an element changes it for every other reader.
 */
using System;

namespace ELRITRA
{
    /// <summary>
    /// Has only static arrays and an empty constructor, so instances carry no state and the tables
    /// are reached through the class name.
    /// </summary>
    class CellNames
    {
        public CellNames()
        {
        }

        /// <summary>
        /// Gap slots hold their own zero-based index as text, so "01" sits at index 1 and "10" at
        /// index 10. That gives 17 entries, with SortKey at index 16.
        /// </summary>
        public static string[] actionsCellNames = {
            "Menu", "01", "02", "Action", "Checked", "Disabled", "ReadOnly", "Invisible", "BeginGroup", "FlyoutChild",
            "10", "11", "12", "13", "TagName", "ButtonFace", "SortKey"
        };

        public static string[] protectionCellNames = {
            "LockWidth", "LockHeight", "LockMoveX", "LockMoveY", "LockAspect", "LockDelete", "LockBegin", "LockEnd", "LockRotate", "LockCrop",
            "LockVtxEdit", "LockTextEdit", "LockFormat", "LockGroup", "LockCalcWH", "LockSelect", "LockCustProp", "LockFromGroupFormat", "LockThemeColors", "LockThemeEffects",
            "LockThemeConnectors", "LockThemeFonts", "LockThemeIndex", "LockReplace", "LockVariation"
        };

        public static string[] alignmentCellNames = {
            "AlignLeft", "AlignCenter", "AlignRight", "AlignTop", "AlignMiddle", "AlignBottom"
        };

        public static string[] fillCellNames = {
            "FillForegnd", "FillBkgnd", "FillPattern", "FillShdwForegnd", "FillShdwBkgnd", "FillShdwPattern", "FillForegndTrans", "FillBkgndTrans", "FillShdwForegndTrans", "FillShdwBkgndTrans",
            "FillShadowType", "FillShdwOffsetX", "FillShdwOffsetY", "FillShdwObliqueAngle", "FillShdwScaleFactor", "FillShdwBlur", "FillShdwShow"
        };

        public static string[] foreignImageCellNames = {
            "FrgnImgOffsetX", "FrgnImgOffsetY", "FrgnImgWidth", "FrgnImgHeight", "FrgnImgClippingPath"
        };

        public static string[] imagePropertiesCellNames = {
            "ImageGamma", "ImageContrast", "ImageBrightness", "ImageSharpen", "ImageBlur", "ImageDenoise", "ImageTransparency"
        };

        /// <summary>
        /// The index pattern holds across long runs of gaps: "21" through "24" fill indexes 21 to
        /// 24. That puts ObjCalendar at 25 and ObjDropOnPageScale at 28, the last of 29 entries.
        /// </summary>
        public static string[] miscCellNames = {
            "NoObjHandles", "NonPrinting", "NoCtlHandles", "NoAlignBox", "UpdateAlignBox", "HideText", "6", "7", "DynFeedback", "GlueType",
            "WalkPref", "BegTrigger", "EndTrigger", "LOFlags", "14", "15", "Comment", "DropSource", "NoLiveDynamics", "ObjLocalizeMerge",
            "ObjNoProofing", "21", "22", "23", "24", "ObjCalendar", "ObjLangID", "ObjKeywords", "ObjDropOnPageScale"
        };

        public static string[] lineFormatCellNames = {
            "LineWeight", "LineColor", "LinePattern", "LineRounding", "LineEndArrowSize", "LineBeginArrow", "LineEndArrow", "LineEndCap", "LineBeginArrowSize",
            "LineColorTrans"
        };

        /// <summary>
        /// Gaps at indexes 4 to 7, 15 and 22 hold those numbers as text. The array has 26 entries,
        /// ending with ZOrderChanged at index 25.
        /// </summary>
        public static string[] shapeLayoutCellNames = {
            "PermX", "PermY", "PermeablePlace", "Relationships", "4", "5", "6", "7", "FixedCode", "PlowCode",
            "RouteStyle", "PlaceStyle", "ConFixedCode", "JumpCode", "JumpStyle", "15", "JumpDirX", "JumpDirY", "PlaceFlip", "LineRouteExt",
            "Split", "Splittable", "22", "RelChanged", "CategoryChanged", "ZOrderChanged"
        };

        /// <summary>
        /// The last entry starts with a lowercase letter, unlike the other TxtBlk names here, so a
        /// case-sensitive comparison against it has to match that exact spelling.
        /// </summary>
        public static string[] textBlockFormatCellNames = {
            "TxtBlkLeftMargin", "TxtBlkRightMargin", "TxtBlkTopMargin", "TxtBlkBottomMargin", "TxtBlkVerticalAlign", "TxtBlkBkgnd", "TxtBlkDefaultTabStop", "7", "8", "9",
            "TxtBlkDirection", "txtBlkBkgndTrans"
        };

        public static string[] textTransformCellNames = {
            "XFormPinX", "XFormPinY", "XFormWidth", "XFormHeight", "XFormLocPinX", "XFormLocPinY", "XFormAngle", "XFormFlipX", "XFormFlipY", "XFormResizeMode",
        };

        public static string[] characterCellNames = {
            "CharacterFont", "CharacterColor", "CharacterStyle", "CharacterCase", "CharacterPos", "CharacterFontScale", "6", "CharacterSize", "CharacterDblUnderline",
            "CharacterOverline", "CharacterStrikethru", "11", "12", "CharacterDblStrikethrough", "14", "15", "CharacterLetterSpace", "CharacterColorTrans",
        };

        /// <summary>
        /// Here the numeric placeholders follow one-based positions rather than zero-based indexes.
        /// "3" sits at index 2 and "5" at index 4, so for these gaps an index lookup returns text
        /// one higher than the index.
        /// </summary>
        public static string[] character51CellNames = {
            "CharacterAsianFont", "CharacterComplexScriptFont", "3", "CharacterComplexScriptSize", "5", "6", "CharacterLangID"
        };

        /// <summary>
        /// Four entries each pack two alternative names into one string joined by " / ". A lookup
        /// at indexes 2 to 5 yields both names together, and a caller needing a single name has to
        /// split the text.
        /// </summary>
        public static string[] connectionPointsCellNames = {
            "CnnctX", "CnnctY", "CnnctA / CnnctDirX", "CnnctB / CnnCTDirY", "CnnctC / CnnctType", "CnnctD / CnnctAutoGen"
        };

     
        public static string[] controlsCellNames = {
            "CtlX", "CtlY", "CtlXDyn", "CtlYDyn", "CtlXCon", "CtlYCon", "CtlGlue", "7", "CtlTip"
        };

        public static string[] customPropsCellNames = {
            "CustPropsValue", "CustPropsPrompt", "CustPropsLabel", "CustPropsFormat", "CustPropsSortkey", "CustPropsType", "CustPropsPropsInvis", "CustPropsAsk",
            "CustPropsDataLinked", "9", "10", "11", "12", "13", "CustPropsProgID", "CustPropsCalendar"
        };

        /// <summary>
        /// Unnamed slots 6 and 9 to 14 lie between the named ones, which places HLinkSortKey at
        /// index 15.
        /// </summary>
        public static string[] hyperlinkCellNames = {
            "HLinkDescription", "HLinkAddress", "HLinkSubAdress", "HLinkExtraInfo", "HLinkFrame", "HLinkNewWin", "6", "HLinkDefault", "HLinkInvisible", "9",
            "10", "11" , "12", "13", "14", "HLinkSortKey"
        };

        public static string[] paragraphCellNames = {
            "IndentFirst", "IndentLeft", "IndentRight", "SpaceLine", "SpaceBefore", "SpaceAfter", "HorzAlign", "BulletIndex", "BulletString", "BulletFont",
            "10", "BulletFontSize", "TextPosAfterBullet", "Flags"
        };

        public static string[] scratchCellNames = {
            "ScratchX", "ScratchY", "ScratchA", "ScratchB", "ScratchC", "ScratchD"
        };

        public static string[] textFieldsCellNames = {
            "FieldCell", "1", "FieldFormat", "FieldType", "FieldUICategory", "FieldUICode", "FieldUIFormat", "FieldCalendar", "8", "9",
            "FieldObjectKind"
        };

        /// <summary>
        /// Only two entries, so any index above 1 throws IndexOutOfRangeException.
        /// </summary>
        public static string[] userCellNames = {
            "UserValue", "UserPrompt"
        };

        /// <summary>
        /// Gaps fill indexes 8 to 14, so SmartTagDescription is the 16th entry, at index 15.
        /// </summary>
        public static string[] smartTagsCellNames = {
            "SmartTagX", "SmartTagY", "SmartTagName", "SmartTagXJustify", "SmartTagYJustify", "SmartTagDisplayMode", "SmartTagButtonFace", "SmartTagDisabled", "8", "9",
            "10", "11", "12", "13", "14", "SmartTagDescription"
        };

    }
}
