/*
 * Turns a vertex list into a closed GDI+ outline. At each arc vertex whose neighbours are not
 * collinear, the two edges are replaced by the arc of the circle through the previous vertex, the
 * arc vertex and the next. N_GetClosePath walks the edges once around, and AddArc finds the circle
 * and the sweep. N_SetPointsIsArc turns arc vertices that no longer define a circle after an edit
 * back into line vertices. The XML helpers store the vertex type as its enum name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace ScenseBase
{
    /// <summary>
    /// 轮廓路径与弧线点。弧线点使其前一点到后一点的边（闭合多边形）走过三点所在的圆。
    /// </summary>
    public static class Helper_DrawGraph
    {
        #region 路径
        /// <summary>
        /// 按点集生成闭合路径（直线与弧线）
        /// </summary>
        public static GraphicsPath N_GetClosePath(List<PointH> pts)
        {
            GraphicsPath path = new GraphicsPath();
            int n = pts.Count;
            // With fewer than two vertices there is no edge, so an empty path is returned.
            if (n < 2) return path;

            // An arc vertex is the middle of its arc, so the walk starts on a line vertex.
            int start = Math.Max(0, pts.FindIndex(p => p.N_Type == PointHType.line));
            int k = start, done = 0;
            while (done < n)
            {
                int m = (k + 1) % n, e = (k + 2) % n;
                // done counts the edges covered so far. An arc covers two edges, and done + 2 <= n
                // keeps it from running past the closing edge. A collinear arc falls through to a
                // straight edge to the arc vertex.
                if (n > 2 && done + 2 <= n && pts[m].N_Type == PointHType.arc && AddArc(path, pts[k], pts[m], pts[e]))
                {
                    k = e;
                    done += 2;
                }
                else
                {
                    path.AddLine((PointF)pts[k], (PointF)pts[m]);
                    k = m;
                    done++;
                }
            }
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// 用 pen 在 g 上画出轮廓，并返回该路径
        /// </summary>
        public static GraphicsPath N_GetClosePath(List<PointH> pts, Graphics g, Pen pen)
        {
            GraphicsPath path = N_GetClosePath(pts);
            g.DrawPath(pen, path);
            return path;
        }

        /// <summary>
        /// 从 a 经 m 到 e 的圆弧；三点共线时不加，返回 false
        /// </summary>
        private static bool AddArc(GraphicsPath path, PointH a, PointH m, PointH e)
        {
            double cx, cy;
            if (!GetCircleCenter(a, m, e, out cx, out cy)) return false;
            double r = CalTool.GetLineLength(cx, cy, a.X, a.Y);
            double start = Angle(cx, cy, a);
            double toMid = Normalize(Angle(cx, cy, m) - start);
            double toEnd = Normalize(Angle(cx, cy, e) - start);
            // Sweeping in the positive direction reaches m before e only when toMid < toEnd;
            // otherwise the negative sweep goes round the other side, so the arc still passes
            // through m. For (1000, 200), (1200, 500), (1000, 800) the center is (875, 500), the
            // start angle is about -67.4°, toMid is 67.4° and the sweep is 134.8°.
            double sweep = toMid < toEnd ? toEnd : toEnd - 360;
            path.AddArc((float)(cx - r), (float)(cy - r), (float)(2 * r), (float)(2 * r), (float)start, (float)sweep);
            return true;
        }

        private static bool GetCircleCenter(PointH a, PointH b, PointH c, out double cx, out double cy)
        {
            double d = 2 * ((double)a.X * (b.Y - c.Y) + (double)b.X * (c.Y - a.Y) + (double)c.X * (a.Y - b.Y));
            cx = cy = 0;
            // A near-zero determinant means the three points are collinear and no circle passes
            // through them.
            if (Math.Abs(d) < 1e-6) return false;
            double a2 = (double)a.X * a.X + (double)a.Y * a.Y;
            double b2 = (double)b.X * b.X + (double)b.Y * b.Y;
            double c2 = (double)c.X * c.X + (double)c.Y * c.Y;
            cx = (a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / d;
            cy = (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / d;
            return true;
        }

        private static double Angle(double cx, double cy, PointH p)
        {
            return Math.Atan2(p.Y - cy, p.X - cx) * 180 / Math.PI;
        }

        private static double Normalize(double angle)
        {
            return (angle % 360 + 360) % 360;
        }
        #endregion 路径

        /// <summary>
        /// 编辑后重算弧线点：与前后点共线（无圆可过）的弧线点改为直线点
        /// </summary>
        public static void N_SetPointsIsArc(List<PointH> pts)
        {
            int n = pts.Count;
            double cx, cy;
            for (int i = 0; i < n; i++)
            {
                if (pts[i].N_Type == PointHType.arc
                    && (n < 3 || !GetCircleCenter(pts[(i + n - 1) % n], pts[i], pts[(i + 1) % n], out cx, out cy)))
                {
                    pts[i].N_Type = PointHType.line;
                }
            }
        }

        #region XML
        /// <summary>
        /// 把点的类型写到顶点节点，弧线点返回 true
        /// </summary>
        public static bool SetXMLData(XmlElement vertex, PointH p)
        {
            vertex.SetAttribute("type", p.N_Type.ToString());
            return p.N_Type == PointHType.arc;
        }

        /// <summary>
        /// 从顶点节点读入点的类型
        /// </summary>
        public static PointH GetXMLData(XmlElement vertex, PointH p)
        {
            // Any value other than the arc name, including a missing attribute, reads as a line
            // vertex.
            p.N_Type = vertex.GetAttribute("type") == PointHType.arc.ToString() ? PointHType.arc : PointHType.line;
            return p;
        }
        #endregion XML
    }
}
