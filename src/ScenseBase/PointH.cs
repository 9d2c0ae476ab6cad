/*
 * Represents a vertex as float X, Y and Z with a line-or-arc type that defaults to line. Equality
 * and hashing look only at the coordinates, so lists treat two vertices at the same place as the
 * same point.
 */
using System.Drawing;

namespace ScenseBase
{
    /// <summary>
    /// 顶点类型：直线点或弧线点
    /// </summary>
    public enum PointHType
    {
        line,
        arc
    }

    /// <summary>
    /// 三维坐标点，带顶点类型
    /// </summary>
    public class PointH
    {
        public float X;
        public float Y;
        public float Z;
        public PointHType N_Type = PointHType.line;

        #region 构造函数
        public PointH()
        {
        }

        public PointH(float x, float y) : this(x, y, 0)
        {
        }

        public PointH(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
        #endregion 构造函数

        public PointH Clone()
        {
            // The type is copied too, so a cloned arc vertex stays an arc.
            return new PointH(X, Y, Z) { N_Type = N_Type };
        }

        /// <summary>
        /// 按坐标值比较
        /// </summary>
        public override bool Equals(object obj)
        {
            PointH p = obj as PointH;
            return p != null && p.X == X && p.Y == Y && p.Z == Z;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 17);
        }

        public static explicit operator PointF(PointH p)
        {
            // Z is dropped; only X and Y reach the drawing point.
            return new PointF(p.X, p.Y);
        }
    }
}
