/*
 * Holds one dimension line's start and end points, its label position and visibility, plus a
 * selected flag that DimSelect sets and nothing here clears.
 */
using ScenseBase;

namespace CYNENORTextLine
{
    /// <summary>
    /// 边的尺寸标注线
    /// </summary>
    public class TextLine
    {
        private Scene m_scene;
        private string m_name;
        private bool m_dimSelected = false;

        public bool Visible = true;
        public PointH startPt;
        public PointH endPt;
        /// <summary>
        /// 标注文字的位置
        /// </summary>
        public PointH positionPt;

        public TextLine(Scene sc, string name)
        {
            m_scene = sc;
            m_name = name;
        }

        /// <summary>
        /// 设为选中的尺寸
        /// </summary>
        public void DimSelect()
        {
            m_dimSelected = true;
        }

        public bool isDimSelected()
        {
            return m_dimSelected;
        }
    }
}
