/*
 * Writes points as three numbers joined by a separator and parses them back, either as absolute
 * coordinates or as offsets from an origin. Numbers use the round-trip format and the invariant
 * culture, so the text reads back to the same doubles on any machine locale.
 */
using System.Globalization;
using System.Xml;

namespace ScenseBase
{
    /// <summary>
    /// 点与文本 "x,y,z" 之间的转换，写出与读入用同一格式
    /// </summary>
    public static class PointTool
    {
        public static string getPoint(PointH p, char split)
        {
            return Join(split, p.X, p.Y, p.Z);
        }

        /// <summary>
        /// 读入节点的属性 name 为点
        /// </summary>
        public static PointH getPoint(string name, XmlElement element, char split)
        {
            double[] v = Parse(element.GetAttribute(name), split);
            return new PointH((float)v[0], (float)v[1], (float)v[2]);
        }

        /// <summary>
        /// 相对坐标：p 减去 origin
        /// </summary>
        public static string getXingDuiPoint(PointH origin, PointH p)
        {
            // Differences are taken in double: with origin (100, 100, 0) and p (500, 100, 0) the
            // text is 400,0,0, which the origin overload of getPoint turns back into (500, 100,
            // 0).
            return Join(',', (double)p.X - origin.X, (double)p.Y - origin.Y, (double)p.Z - origin.Z);
        }

        /// <summary>
        /// 读入相对坐标属性，返回 origin 加上偏移
        /// </summary>
        public static PointH getPoint(PointH origin, string name, XmlElement element, char split)
        {
            double[] v = Parse(element.GetAttribute(name), split);
            return new PointH((float)(origin.X + v[0]), (float)(origin.Y + v[1]), (float)(origin.Z + v[2]));
        }

        private static string Join(char split, double x, double y, double z)
        {
            return string.Join(split.ToString(), x.ToString("R", CultureInfo.InvariantCulture),
                y.ToString("R", CultureInfo.InvariantCulture), z.ToString("R", CultureInfo.InvariantCulture));
        }

        private static double[] Parse(string text, char split)
        {
            string[] parts = text.Split(split);
            double[] v = new double[3];
            // Fewer than three parts leave the remaining coordinates at 0, and any parts after the
            // third are ignored.
            for (int i = 0; i < parts.Length && i < 3; i++)
            {
                v[i] = double.Parse(parts[i], CultureInfo.InvariantCulture);
            }
            return v;
        }
    }
}
