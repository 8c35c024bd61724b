/*
 * Turns each character of a text into OpenSCAD polygon source using the outline of a WPF glyph
 * typeface. The collection itself holds the current glyph as point lists in millimetres. The
 * private CreatePolygon(char) clears and refills it and sets m_ch, and GetCharInfo,
 * GetScadPolygonText and GetBoundBox then read that state, so they must run after it and before
 * the next character is loaded. The two public CreatePolygon overloads drive this loop: one emits
 * a module per character, the other places, extrudes and optionally centres the characters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Markup;
using System.Xml.Linq;

namespace ScadFont
{
    /// <summary>
    /// Each entry is one figure of the current glyph's outline, stored as points in millimetres;
    /// the list is refilled for every character.
    /// </summary>
    public class PolygonPathCollection : List<PolygonPath>
    {
        GlyphTypeface m_gt;
        /// <summary>
        /// Holds the character whose outline is loaded, or '\0' when it has no glyph; the public
        /// methods test it to decide whether to emit anything.
        /// </summary>
        char m_ch;
        string m_strFormat;
        bool m_bCenter;

        /// <summary>
        /// Builds the typeface from the selection's family, style, weight and stretch, and keeps
        /// the number format and centring flag for all later output.
        /// </summary>
        public PolygonPathCollection(FontSelect ff, string strFormat, bool bCenter)
        {
            var typeface = new Typeface(ff.FontFamily.FontFamily,
                                        ff.FontStyle,
                                        ff.FontWeight,
                                        ff.FontStretch);
            // Only a typeface that yields a glyph typeface can be converted. Without one m_gt
            // stays null, and every character is then treated as having no glyph.
            GlyphTypeface gtf;
            if (typeface.TryGetGlyphTypeface(out gtf))
            {
                m_gt = gtf;
            }/* End if */
            m_strFormat = strFormat;
            m_bCenter = bCenter;
        } /* End PolygonPathCollection() */

        string ft(double d)
        {
            // Whole numbers print without the format, so 3.0 gives "3", while 1.5 with "0.00"
            // gives "1.50". An empty format falls back to plain ToString. The invariant culture
            // keeps the decimal point that OpenSCAD reads, whatever the user's culture.
            if ((int)d == d || m_strFormat.Length <= 0) return d.ToString(CultureInfo.InvariantCulture);
            return d.ToString(m_strFormat, CultureInfo.InvariantCulture);
        } /* End ft() */

        /* 文字ごとの付加情報の作成 */
        string GetCharInfo(double size)
        {
            // Only called when m_ch is set, which implies m_gt is non-null, so the family name
            // lookup has a typeface to read.
            return string.Format("/* '{0}' : \"{1}\":{2}:{3}:{4} : {5}mm */\r\n",
                    m_ch, m_gt.FamilyNames.Values.First(),
                    m_gt.Style, m_gt.Weight, m_gt.Stretch, ft(size));
        } /* End GetCharInfo() */

        /* ----- ----- ----- ----- ----- 計算部分 ----- ----- ----- ----- ----- */
        /* No座標指定 */
        public string CreatePolygon(string strText, string strModuleName,
                        double[] asize, double[] ares)
        {
            StringBuilder sb = new StringBuilder();
            // The counter advances for every character, glyph or not, so module numbers follow
            // text positions; in a three-character text whose middle character has no glyph, the
            // modules are named _1 and _3. asize and ares need an entry for each character.
            int ci = 0;
            foreach (char ch in strText)
            {
                CreatePolygon(ch, asize[ci], ares[ci]);
                if (m_ch != '\0')
                {
                    sb.Append(GetCharInfo(asize[ci]));
                    sb.Append(string.Format("module {0}_{1}()\r\n", strModuleName, ci + 1));
                    sb.Append("{\r\n");
                    sb.Append(GetScadPolygonText());
                    sb.Append("}\r\n");
                } /* End if */
                ci++;
            } /* End foreach() */
            return sb.ToString();
        } /* End CreatePolygon() */

        /* 3D座標(X,Y,Z)、拡張(H)指定 */
        public string CreatePolygon(string strText, string strModuleName,
                        double[] asize, double[] ares, double[] ax, double[] ay, double[] az, double[] ah)
        {
            StringBuilder sb = new StringBuilder();
            Rect? org = null;
            int ci = 0;
            double px = 0.0;
            // px and py are the pen position in millimetres where the next glyph is placed.
            double py = 0.0;
            foreach (char ch in strText)
            {
                Point pos = CreatePolygon(ch, asize[ci], ares[ci]);
                if (m_ch != '\0')
                {
                    sb.Append(GetCharInfo(asize[ci]));
                    sb.Append(string.Format("translate([{0}, {1}, {2}])\r\n",
                                ft(px), ft(py), ft(az[ci])));
                    // With a positive height the 2D outline is extruded and centred on z;
                    // otherwise the polygon stays flat.
                    if (ah[ci] > 0) sb.Append(string.Format(
                            "linear_extrude(height = {0}, center = true, convexity = 10, twist = 0)\r\n", ft(ah[ci])));
                    if (strModuleName.Length == 0)
                    {
                        sb.Append(GetScadPolygonText());
                    }
                    else
                    {
                        // The call name matches the module header written by the other overload,
                        // so that output must be present for these calls to resolve.
                        sb.Append(string.Format("{0}_{1}();\r\n", strModuleName, ci + 1));
                    } /* End if */
                    /* 外接矩形の計算 */
                    org = GetBoundBox(px, py, org);
                    /* 次の表示座標計算 */
                    px += pos.X;
                    py += pos.Y;
                    // ax and ay may be shorter than the text; missing entries count as no offset.
                    if (ax.Length > ci) px += ax[ci];
                    if (ay.Length > ci) py += ay[ci];
                } /* End if */
                ci++;
            } /* End foreach() */
            /* オールセンター部分 */
            if (m_bCenter && org != null)
            {
                // Shifts the box centre to the origin. For a box at X 0, width 40, Y -5, height 30
                // this gives translate([-20, -10, 0]).
                sb.Insert(0, string.Format("translate([{0}, {1}, 0])\r\nunion() {{\r\n", 
                    ft(-org.Value.X - org.Value.Width / 2), ft(-org.Value.Y - org.Value.Height / 2)));
                sb.Append("}\r\n");
            } /* End if */
            return sb.ToString();
        } /* End CreatePolygon() */
        /* フォントの単位は 96DPIとしているので、 mm から em に変換する */
        double ToEm(double mm)
        {
            // Converts millimetres to WPF units at 96 per inch, so 10 mm becomes about 37.8.
            return mm * 96 / 25.4;
        }/* End ToEm() */
        /* フォントの単位は 96DPIとしているので、 mm に変換する */
        double ToMm(double em)
        {
            return em * 25.4 / 96;
        }/* End ToMm() */
        Point ToMmPoint(Point p)
        {
            return new Point(ToMm(p.X), ToMm(p.Y));
        }/* End ToMmPoint() */
        PointCollection ToMmPoints(PointCollection ps)
        {
            PointCollection result = new PointCollection();
            foreach (Point p in ps) result.Add(ToMmPoint(p));
            return result;
        }/* End ToMmPoints() */

        /* ----- ----- ----- ----- ----- ----- ----- ----- ----- ----- */
        /* 文字の多角形座標を取得する */
        Point CreatePolygon(char ch, double size, double res)
        {
            // Drops the previous character's paths, since the list is reused.
            Clear();
            ushort index;
            if (m_gt != null && m_gt.CharacterToGlyphMap.TryGetValue(ch, out index))
            {
                m_ch = ch;
                // Both rendering and hinting size are the glyph size converted to WPF units, so
                // the outline comes back in those units and is converted back to millimetres
                // below.
                var glyphgeo = m_gt.GetGlyphOutline(index, ToEm(size), ToEm(size));
                var pathgeo = glyphgeo.GetOutlinedPathGeometry();
                foreach (PathFigure pf in pathgeo.Figures)
                {
                    /* 座標リストを作成する */
                    PolygonPath pd = new PolygonPath();
                    pd.Add(ToMmPoint(pf.StartPoint));
                    foreach (PathSegment ps in pf.Segments)
                    {
                        if (ps is PolyBezierSegment)
                        {
                            /* ベジェを分割する */
                            PolygonPath pz = new PolygonPath();
                            // The segment starts at the current end of the path, so that point is
                            // put in front of the control points.
                            pz.Add(pd.Last());
                            pz.AddRange(ToMmPoints(((PolyBezierSegment)ps).Points));
                            // Every three points after the start form one cubic that shares its
                            // first point with the previous one's end. For six points pz has seven
                            // entries and the loop runs at ii = 0 and ii = 3.
                            for (int ii = 0; ii + 3 < pz.Count; ii += 3)
                            {
                                GetBezierSegment(pd, pz[ii], pz[ii + 1], pz[ii + 2], pz[ii + 3], res);
                            }
                        }
                        else if (ps is PolyLineSegment)
                        {
                            foreach (Point p in ((PolyLineSegment)ps).Points)
                            {
                                pd.Add(ToMmPoint(p));
                            }/* End foreach() */
                        }
                        else if (ps is LineSegment)
                        {
                            pd.Add(ToMmPoint(((LineSegment)ps).Point));
                        }
                        else if (ps is BezierSegment)
                        {
                            BezierSegment bzi = ((BezierSegment)ps);
                            GetBezierSegment(pd, pd.Last(), ToMmPoint(bzi.Point1), ToMmPoint(bzi.Point2), ToMmPoint(bzi.Point3), res);
                        }/* End if */
                    }/* End foreach() */
                    Add(pd);
                }/* End foreach() */
                // Advance widths are fractions of the em size, so size 30 with an advance of 0.5
                // moves the pen 15 mm to the right.
                return new Point(size * m_gt.AdvanceWidths[index], 0);
            }
            else
            {
                m_ch = '\0';
                return new Point(0, 0);
            } /* End if */
        } /* End CreatePolygon() */

        /* 部品の外接矩形を作成する */
        Rect GetBoundBox(double dx, double dy, Rect? org)
        {
            // Starting from the previous box makes the result the union of all glyphs placed so
            // far.
            var minX = org?.Left ?? double.MaxValue;
            var minY = org?.Top ?? double.MaxValue;
            var maxX = org?.Right ?? double.MinValue;
            var maxY = org?.Bottom ?? double.MinValue;
            foreach (PolygonPath pp in this)
            {
                foreach (Point p in pp)
                {
                    if (minX > p.X + dx) minX = p.X + dx;
                    if (maxX < p.X + dx) maxX = p.X + dx;
                    // Y is negated to match GetKey, because WPF glyph coordinates grow downward
                    // while OpenSCAD's grow upward.
                    if (minY > -p.Y + dy) minY = -p.Y + dy;
                    if (maxY < -p.Y + dy) maxY = -p.Y + dy;
                } /* End foreach() */
            } /* End foreach() */
            if (Count > 0)
            {
                return new Rect(minX, minY, maxX - minX, maxY - minY);
            } /* End if */
            // With no paths, as for a blank glyph, the previous box is kept, or a zero-size box at
            // the origin is returned when there was none.
            return org ?? new Rect();
        } /* End GetBoundBox() */

        /* ScadのポリゴンのX,Y座標リストを取得する */
        List<string> GetPointKeys()
        {
            List<Point> ps = new List<Point>();
            foreach (PolygonPath pp in this)
            {
                ps.AddRange(pp);
            } /* End foreach() */
            // Orders points by X, then Y, so the points list in the output runs from left to
            // right.
            ps.Sort((p1, p2) =>
                p1.X > p2.X ? 1 :
                p1.X < p2.X ? -1 :
                p1.Y > p2.Y ? 1 :
                p1.Y < p2.Y ? -1 : 0
            );
            List<string> ss = new List<string>();
            foreach (Point p in ps)
            {
                string key = GetKey(p);
                // Duplicates are found by their formatted text, so points that round to the same
                // value under the format share one entry.
                if (!ss.Contains(key)) ss.Add(key);
            } /* End foreach() */
            return ss;
        } /* End GetPointKeys() */


        /* ポリゴンの各座標の順番リストを作る */
        List<List<int>> GetIndexies(List<string> sd)
        {
            List<List<int>> ss = new List<List<int>>();
            foreach (PolygonPath pp in this)
            {
                List<int> array = new List<int>();
                foreach (Point p in pp)
                {
                    string key = GetKey(p);
                    // The key always exists, because the list was built from the same points with
                    // the same formatting.
                    int index = sd.FindIndex(x => x == key);
                    if (array.Count > 0)
                    {
                        // Drops a repeat of the previous index, which appears when neighbouring
                        // points round to the same key; for keys a, a, b it gives [0, 1].
                        if (index != array.Last()) array.Add(index);
                    }
                    else
                    {
                        array.Add(index);
                    } /* End if */
                } /* End foreach() */
                ss.Add(array);
            } /* End foreach() */
            return ss;
        } /* End GetIndexies() */
        
        /* Scadの座標指定要素を作る */
        string GetKey(Point p)
        {
            return string.Format("[{0}, {1}]", ft(p.X), ft(-p.Y));
        } /* End GetKey() */

        /* Scad表示文字列を作成する */
        string GetScadPolygonText(int lineLength = 80)
        {
            // Every token ends with a tab so that GetText can split on it and rewrap the lines.
            string ss = "\t";
            StringBuilder sbsrc = new StringBuilder();
            if(m_ch != '\0')
            {
                sbsrc.Append("polygon(" + "\r\n" + "points = [" + ss);
                List<string> points = GetPointKeys();
                bool fp = true;
                foreach (string x in points)
                {
                    if (!fp)
                        sbsrc.Append(", ");
                    else
                        fp = false;
                    sbsrc.Append(x);
                    sbsrc.Append(ss);
                } /* End foreach() */
                // The line break inside this token makes GetText end the points line before paths
                // starts.
                sbsrc.Append("]," + ss + "\r\n" + "paths = [" + ss);
                fp = true;
                foreach (var arr in GetIndexies(points))
                {
                    if (!fp)
                        sbsrc.Append(", ");
                    else
                        fp = false;
                    sbsrc.Append("[" + ss);
                    bool fc = true;
                    foreach (int x in arr)
                    {
                        if (!fc)
                            sbsrc.Append(", ");
                        else
                            fc = false;
                        sbsrc.Append(string.Format("{0}" + ss, x));
                    } /* End foreach() */
                    sbsrc.Append("]" + ss);
                } /* End foreach() */
                sbsrc.Append("]);" + ss);
            } /* End if */
            return GetText(sbsrc, lineLength, ss);
        } /* End GetScadPolygonText() */


        /* StringBuilder から 文字列を取り出し、指定した文字数で文字列に改行を入れる */
        string GetText(StringBuilder sbsrc, int length, string strSeparator)
        {
            StringBuilder sb = new StringBuilder();
            if (sbsrc != null)
            {
                StringBuilder dest = new StringBuilder();
                // Splits on the tab separator and drops empty pieces, so each token is one key,
                // index or bracket.
                foreach (string pp in sbsrc.ToString().Split(strSeparator.ToArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    if (pp.IndexOf("\r\n") >= 0)
                    {
                        // The line-break characters are used as separate split characters, so all
                        // lines but the last are emitted and the last one opens the next line.
                        var lines = (dest + pp).Split("\r\n".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                        for (int ii = 0; ii < lines.Count() - 1; ii++)
                        {
                            sb.Append(lines[ii].Trim());
                            sb.Append("\r\n");
                        } /* End for() */
                        dest.Clear();
                        dest.Append(lines.Last());
                    }
                    else
                    {
                        // Tokens are joined with a space while the line stays under the limit; a
                        // leading space on an empty line is removed by Trim.
                        if (dest.Length + 1 + pp.Length < length)
                        {
                            dest.Append(" ");
                        }
                        else
                        {
                            sb.Append(dest.ToString().Trim());
                            sb.Append("\r\n");
                            dest.Clear();
                        } /* End if */
                        dest.Append(pp);
                    } /* End if */
                } /* End foreach(); */
                if (dest.Length > 0)
                {
                    sb.Append(dest.ToString().Trim());
                    sb.Append("\r\n");
                } /* End if */
            } /* End if */
            // Joining the ", " tokens with a space leaves "[1, 2] , [3, 4]", which this turns into
            // "[1, 2], [3, 4]".
            return sb.ToString().Replace(" , ", ", ");
        } /* End GetText() */

        /* ベジェによる折れ線座標を求める */
        void GetBezierSegment(PolygonPath pp, Point p0, Point p1, Point p2, Point p3, double res)
        {
            // Splits at t = 0.5 until every leg of the control polygon is at most res. Each split
            // roughly halves the legs, so a 1.6 mm leg at res 0.4 ends after about two levels. A res
            // of zero or less would never end, so it splits nothing.
            if (res > 0 && (v_pp(p0, p1) > res || v_pp(p1, p2) > res || v_pp(p2, p3) > res))
            {
                // Splits the cubic at t = 0.5 by repeated midpoints; m5 lies on the curve and
                // becomes the shared end of the two halves.
                var m0 = p_ppn(p0, p1);
                var m1 = p_ppn(p1, p2);
                var m2 = p_ppn(p2, p3);
                var m3 = p_ppn(m0, m1);
                var m4 = p_ppn(m1, m2);
                var m5 = p_ppn(m3, m4);
                /* 再帰(折れ線が res を超えている場合) */
                GetBezierSegment(pp, p0, m0, m3, m5, res);   /* 前半 */
                GetBezierSegment(pp, m5, m4, m2, p3, res);    /* 後半 */
            }
            else
            {
                // The start point is already the last point of the path, so only the other three
                // are added; the control points become vertices, which lie close to the curve once
                // the legs are short.
                pp.Add(p1);
                pp.Add(p2);
                pp.Add(p3);
            } /* End if */
        } /* End GetBezierSegment() */

        /// <summary>
        /// Gives the straight-line distance between two points.
        /// </summary>
        double v_pp(Point p1, Point p2)
        {
            double dx = p1.X - p2.X;
            double dy = p1.Y - p2.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        } /* End v_pp() */
        /// <summary>
        /// Gives the midpoint of two points.
        /// </summary>
        Point p_ppn(Point p1, Point p2)
        {
            return new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
        } /* End p_ppn() */
    } /* End PolygonPathCollection */
} /* End ScadFont */
