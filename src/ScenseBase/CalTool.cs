/*
 * Supplies point geometry. Static helpers cover distance, midpoint, nearest vertex and membership
 * by coordinate equality. A cal instance translates, rotates and mirrors points in place, changing
 * the point it is given rather than returning a new one.
 */
using System;
using System.Collections.Generic;

namespace ScenseBase
{
    /// <summary>
    /// 镜像方式：None 与 Y 沿过基点的竖线，X 沿过基点的横线
    /// </summary>
    public enum Mirror_Type
    {
        None,
        X,
        Y
    }

    /// <summary>
    /// 点与线的计算工具
    /// </summary>
    public static class CalTool
    {
        /// <summary>
        /// 集合中是否已有相等的点
        /// </summary>
        public static bool CheckInPoint(PointH pt, List<PointH> pts)
        {
            // Contains uses PointH.Equals, so a point with the same X, Y and Z counts as present
            // whatever its vertex type.
            return pts.Contains(pt);
        }

        public static double GetLineLength(PointH p1, PointH p2)
        {
            return GetLineLength(p1.X, p1.Y, p2.X, p2.Y);
        }

        public static double GetLineLength(double x1, double y1, double x2, double y2)
        {
            double dx = x2 - x1, dy = y2 - y1;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// 集合中距 p 最近且不超过 max 的顶点，没有则为 null
        /// </summary>
        public static PointH New_GetMinLength(List<PointH> pts, PointH p, double max)
        {
            PointH nearest = null;
            double min = max;
            foreach (PointH pt in pts)
            {
                double length = GetLineLength(pt, p);
                // Using <= lets a vertex exactly at max qualify and makes the later of two equally
                // near vertices win: with (0, 0) and (10, 0), p at (5, 0) and max 5, the result is
                // (10, 0).
                if (length <= min)
                {
                    min = length;
                    nearest = pt;
                }
            }
            return nearest;
        }

        /// <summary>
        /// 两点的中点
        /// </summary>
        public static PointH GetPointCenter(PointH p1, PointH p2)
        {
            return new PointH((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2, (p1.Z + p2.Z) / 2);
        }
    }

    /// <summary>
    /// 平移、旋转、镜像变换，直接修改传入的点
    /// </summary>
    public class cal
    {
        public void Translate(PointH delta, PointH p)
        {
            p.X += delta.X;
            p.Y += delta.Y;
            p.Z += delta.Z;
        }

        /// <summary>
        /// 绕 center 旋转 angle 度
        /// </summary>
        public void Angle(PointH center, float angle, PointH p)
        {
            // In screen coordinates with Y pointing down, a positive angle turns clockwise:
            // rotating (410, 20) by 90 about (10, 20) gives (10, 420). Z is left unchanged.
            double rad = angle * Math.PI / 180;
            double cos = Math.Cos(rad), sin = Math.Sin(rad);
            double dx = p.X - center.X, dy = p.Y - center.Y;
            p.X = (float)(center.X + dx * cos - dy * sin);
            p.Y = (float)(center.Y + dx * sin + dy * cos);
        }

        public void mirror(PointH center, PointH p, Mirror_Type mirrortype)
        {
            // Only X reflects across the horizontal line through center; None and Y both reflect
            // across the vertical line, so X 10 about center X 100 becomes 190.
            if (mirrortype == Mirror_Type.X)
                p.Y = 2 * center.Y - p.Y;
            else
                p.X = 2 * center.X - p.X;
        }
    }
}
