using System;
using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Gives a flat shape the look of one face of an isometric box through its own cells: the
    /// shape is turned (Angle) and its height scaled so that it stands in for the skewed face.
    /// </summary>
    public static class InstantIsometrics
    {
        public static void RotateShape(Shape shape, IsometricDirection direction)
        {
            // The top face is a square turned by 45 degrees and flattened to tan(30) of its
            // height; the side faces follow the 30 degree axes, shortened to cos(30).
            double angle = direction == IsometricDirection.Top ? 45 : direction == IsometricDirection.Left ? -30 : 30;
            double scale = direction == IsometricDirection.Top ? Math.Tan(Math.PI / 6) : Math.Cos(Math.PI / 6);
            shape.CellsU["Angle"].Result["deg"] = angle;
            shape.CellsU["Height"].ResultIU = shape.CellsU["Height"].ResultIU * scale;
        }
    }
}
