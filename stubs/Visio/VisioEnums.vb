' Stands in for five enums of the Visio type library (Microsoft Visio, not available here) that
' Galdevia.ProVision.Visio uses: only the members it uses, with Visio's own numbers.
Namespace Galdevia.ProVision.Visio

    Public Enum VisSectionIndices
        visSectionObject = 1
        visSectionCharacter = 3
    End Enum

    Public Enum VisRowIndices
        visRowReviewer = 0
        visRowXFormIn = 1
        visRowLine = 2
        visRowMisc = 17
        visRowShapeLayout = 23
    End Enum

    Public Enum VisCellIndices
        visCharacterFont = 0
        visCharacterColor = 1
        visScratchA = 2
        visLineRounding = 3
        visSLOJumpDirX = 6
        visXGridOrigin = 8
    End Enum

    Public Enum VisOpenSaveArgs
        visOpenDocked = 4
    End Enum

    Public Enum VisPaperSizes
        visPaperSizeLetter = 1
        visPaperSizeA4 = 9
    End Enum

End Namespace
