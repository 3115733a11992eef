using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Gives a flat shape the look of one face of an isometric box. A shape's cells can't skew it,
    /// so each point of its geometry is mapped onto the face and the shape's box is fitted to the
    /// new points; Angle and the pin stay as they were.
    /// </summary>
    public static class InstantIsometrics
    {
        public static void RotateShape(Shape shape, IsometricDirection direction)
        {
            double c = Math.Cos(Math.PI / 6), s = Math.Sin(Math.PI / 6);
            double w = shape.CellsU["Width"].ResultIU, h = shape.CellsU["Height"].ResultIU;
            double newW = direction == IsometricDirection.Top ? (w + h) * c : w * c;
            double newH = direction == IsometricDirection.Top ? (w + h) * s : h + w * s;
            // Every point is read, in inches of the local frame, before any cell changes, as the
            // rows' formulas may refer to Width, Height or to each other. X cells sit at even
            // places of the list, each followed by its Y cell.
            var cells = new List<Cell>();
            var values = new List<double>();
            for (short g = 0; g < shape.GeometryCount; g++)
            {
                short sec = (short)((short)VisSectionIndices.visSectionFirstComponent + g);
                for (short r = 1; r < shape.get_RowCount(sec); r++)
                {
                    short type = shape.get_RowType(sec, r);
                    // An ellipse's X,Y is its centre and A,B and C,D are two points on it; an
                    // elliptical arc and an infinite line hold a second point in A,B.
                    short points = (short)(type == (short)VisRowTags.visTagEllipse ? 3 : type == (short)VisRowTags.visTagEllipticalArcTo
                        || type == (short)VisRowTags.visTagInfiniteLine ? 2 : 1);
                    for (short col = 0; col < points * 2; col++)
                    {
                        Cell cell = shape.get_CellsSRC(sec, r, col);
                        cells.Add(cell);
                        values.Add(cell.ResultIU);
                    }
                }
            }

            shape.CellsU["Width"].ResultIU = newW;
            shape.CellsU["Height"].ResultIU = newH;
            shape.CellsU["LocPinX"].ResultIU = newW / 2;
            shape.CellsU["LocPinY"].ResultIU = newH / 2;
            for (int i = 0; i < cells.Count; i += 2)
            {
                double x = values[i], y = values[i + 1];
                double newX = direction == IsometricDirection.Top ? (x - y + h) * c : x * c;
                double newY = direction == IsometricDirection.Top ? (x + y) * s : direction == IsometricDirection.Left ? y + (w - x) * s : y + x * s;
                cells[i].FormulaU = "Width*" + (newX / newW).ToString("0.############", CultureInfo.InvariantCulture);
                cells[i + 1].FormulaU = "Height*" + (newY / newH).ToString("0.############", CultureInfo.InvariantCulture);
            }
        }
    }
}
