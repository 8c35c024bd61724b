/*
 * A list of WPF points with no members of its own.
 */
using System.Collections.Generic;
using System.Windows;

namespace ScadFont
{
    public class PolygonPath : List<Point>
    {
    }
}
