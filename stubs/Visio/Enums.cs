// Stand-in for Microsoft Visio's interop library: not part of ELRITRA. Enumerations (numbers fixed by the
// add-in's own literals where it has any; the others are this stand-in's own choice).
namespace Microsoft.Office.Interop.Visio
{
    public enum VisDocumentTypes { visTypeDrawing = 1, visTypeStencil = 2 }

    public enum VisMasterProperties { visIconFormatBMP = 1 }

    // 2 and 4 are fixed by the add-in's literals, as is 6, the type of a document sheet here (a page sheet's is 1).
    public enum VisShapeTypes { visTypeGroup = 2, visTypeShape = 3, visTypeForeignObject = 4 }

    public enum VisSectionIndices
    {
        visSectionObject = 1, visSectionCharacter = 3, visSectionParagraph = 4, visSectionScratch = 6,
        visSectionConnectionPts = 7, visSectionTextField = 8, visSectionControls = 9, visSectionFirstComponent = 10,
        visSectionAction = 240, visSectionLayer = 241, visSectionUser = 242, visSectionProp = 243,
        visSectionHyperlink = 244, visSectionReviewer = 245, visSectionAnnotation = 246, visSectionSmartTag = 247
    }

    // Rows of the Object section, numbered as in Names.ObjRows (whose other rows the add-in's literals fix).
    public enum VisRowIndices { visRowLayerMem = 6, visRowPage = 7, visRowLock = 15, visRowOtherEffectProperties = 18 }

    public enum VisCellIndices
    {
        // Page row
        visPageScale = 4, visPageDrawingScale = 5, visPageDrawSizeType = 6, visPageDrawScaleType = 7, visPageUIVisibility = 11,
        // Lock row
        visLockDelete = 5, visLockTextEdit = 11,
        // OtherEffectProperties row
        visGlowColor = 0, visGlowSize = 2,
        // Shape Data rows (positions as in the add-in's CellNames table)
        visCustPropsValue = 0, visCustPropsLabel = 2, visCustPropsSortKey = 4, visCustPropsType = 5, visCustPropsLangID = 9,
        visUserValue = 0,
        visActionAction = 3,
        visSmartTagName = 2,
        visHLinkDescription = 0,
        // Layer rows (the add-in's literals 2..9 and 11)
        visLayerName = 0, visLayerColor = 2, visLayerStatus = 3, visLayerVisible = 4, visLayerPrint = 5, visLayerActive = 6,
        visLayerLock = 7, visLayerSnap = 8, visLayerGlue = 9, visLayerNameUniv = 10, visLayerColorTrans = 11,
        // Annotation and Reviewer rows
        visAnnotationX = 0, visAnnotationY = 1, visAnnotationReviewerID = 2, visAnnotationDate = 4, visAnnotationComment = 5,
        visReviewerName = 0
    }

    public enum VisExistsFlags { visExistsAnywhere = 0, visExistsLocally = 1 }

    public enum VisRowTags { visTagDefault = 0, visTagInfiniteLine = 141, visTagEllipse = 143, visTagEllipticalArcTo = 144 }

    public enum VisRowTypes { }

    public enum VisUnitCodes { visNoCast = 0 }

    public enum VisCellVals { visPropTypeString = 0, visPropTypeNumber = 2, visPropTypeDate = 5 }

    public enum VisConnectedShapesFlags { visConnectedShapesOutgoingNodes = 2 }

    public enum VisSelectArgs { visSelect = 2, visSubSelect = 4, visDeselectAll = 256 }

    public enum VisRibbonXModes { visRXModeDrawing = 1 }

    public enum VisOpenSaveArgs { visOpenRO = 2, visOpenDocked = 4, visOpenHidden = 64, visAddHidden = 64, visAddStencil = 128 }

    public enum VisMeasurementSystem { visMSDefault = 0, visMSUS = 1, visMSMetric = 2 }

    public enum VisWinTypes { visWinIDShapeSearch = 1 }
}
