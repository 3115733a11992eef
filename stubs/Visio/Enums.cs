// Stand-in for Microsoft Visio's interop library: not part of ELRITRA. Enumerations (numbers fixed by the
// add-in's own literals where it has any; the others are this stand-in's own choice).
namespace Microsoft.Office.Interop.Visio
{
    public enum VisDocumentTypes { visTypeDrawing = 1, visTypeStencil = 2, visTypeTemplate = 3 }

    public enum VisShapeTypes
    {
        visTypeInval = 0, visTypePage = 1, visTypeGroup = 2, visTypeShape = 3, visTypeForeignObject = 4, visTypeGuide = 5,
        visTypeDoc = 6, visTypeMetafile = 16, visTypeBitmap = 32, visTypeInk = 64, visTypeIsLinked = 256,
        visTypeIsEmbedded = 512, visTypeIsControl = 1024
    }

    public enum VisSectionIndices
    {
        visSectionObject = 1, visSectionCharacter = 3, visSectionParagraph = 4, visSectionScratch = 6,
        visSectionConnectionPts = 7, visSectionTextField = 8, visSectionControls = 9, visSectionFirstComponent = 10,
        visSectionAction = 240, visSectionLayer = 241, visSectionUser = 242, visSectionProp = 243,
        visSectionHyperlink = 244, visSectionReviewer = 245, visSectionAnnotation = 246, visSectionSmartTag = 247
    }

    // Rows of the Object section; 2, 3, 5, 6, 9, 11, 12, 14, 15, 17, 21 and 23 are fixed by the add-in's literals.
    public enum VisRowIndices
    {
        visRowXFormOut = 1, visRowLine = 2, visRowFill = 3, visRowXForm1D = 4, visRowEvent = 5, visRowLayerMem = 6,
        visRowPage = 7, visRowPrintProperties = 8, visRowForeign = 9, visRowPageLayout = 10, visRowText = 11,
        visRowTextXForm = 12, visRowRulerGrid = 13, visRowAlign = 14, visRowLock = 15, visRowDoc = 16, visRowMisc = 17,
        visRowOtherEffectProperties = 18, visRowImage = 21, visRowShapeLayout = 23
    }

    public enum VisCellIndices
    {
        // XFormOut row
        visXFormPinX = 0, visXFormPinY = 1, visXFormWidth = 2, visXFormHeight = 3,
        // Page row
        visPageWidth = 0, visPageHeight = 1, visPageScale = 4, visPageDrawingScale = 5, visPageDrawSizeType = 6,
        visPageDrawScaleType = 7, visPageUIVisibility = 11,
        // Lock row
        visLockDelete = 5, visLockTextEdit = 11,
        // OtherEffectProperties row
        visGlowColor = 0, visGlowSize = 2,
        // Shape Data rows (positions as in the add-in's CellNames table)
        visCustPropsValue = 0, visCustPropsPrompt = 1, visCustPropsLabel = 2, visCustPropsFormat = 3,
        visCustPropsSortKey = 4, visCustPropsType = 5, visCustPropsInvis = 6, visCustPropsLangID = 9,
        visUserValue = 0, visUserPrompt = 1,
        visActionAction = 3,
        visSmartTagName = 2,
        visHLinkDescription = 0, visHLinkAddress = 1, visHLinkSubAddress = 2,
        // Layer rows (the add-in's literals 2..9 and 11)
        visLayerName = 0, visLayerColor = 2, visLayerStatus = 3, visLayerVisible = 4, visLayerPrint = 5, visLayerActive = 6,
        visLayerLock = 7, visLayerSnap = 8, visLayerGlue = 9, visLayerNameUniv = 10, visLayerColorTrans = 11,
        // Annotation and Reviewer rows
        visAnnotationX = 0, visAnnotationY = 1, visAnnotationReviewerID = 2, visAnnotationMarkerIndex = 3,
        visAnnotationDate = 4, visAnnotationComment = 5, visAnnotationLangID = 6,
        visReviewerName = 0, visReviewerInitials = 1, visReviewerColor = 2, visReviewerReviewerID = 3
    }

    public enum VisExistsFlags { visExistsAnywhere = 0, visExistsLocally = 1 }

    public enum VisRowTags { visTagDefault = 0 }

    public enum VisRowTypes { visTagDefault = 0 }

    public enum VisUnitCodes { visNoCast = 0, visNumber = 1, visInches = 2, visFeet = 3, visMillimeters = 4, visCentimeters = 5, visMeters = 6, visPoints = 7, visDegrees = 8, visRadians = 9 }

    public enum VisCellVals { visPropTypeString = 0, visPropTypeListFix = 1, visPropTypeNumber = 2, visPropTypeBool = 3, visPropTypeListVar = 4, visPropTypeDate = 5, visPropTypeDuration = 6, visPropTypeCurrency = 7 }

    public enum VisConnectedShapesFlags { visConnectedShapesAllNodes = 0, visConnectedShapesIncomingNodes = 1, visConnectedShapesOutgoingNodes = 2 }

    public enum VisSelectArgs { visDeselect = 1, visSelect = 2, visSubSelect = 4, visSelectAll = 8, visDeselectAll = 256 }

    public enum VisRibbonXModes { visRXModeDrawing = 1, visRXModeStencil = 2 }

    public enum VisOpenSaveArgs { visOpenRO = 2, visOpenDocked = 4, visOpenHidden = 64, visAddHidden = 64, visAddStencil = 128 }

    public enum VisMeasurementSystem { visMSDefault = 0, visMSUS = 1, visMSMetric = 2 }

    public enum VisWinTypes { visWinIDShapeSearch = 1 }

    public enum VisGetSetArgs { visGetGUID = 0, visGetOrMakeGUID = 1, visDeleteGUID = 2 }
}
