/*
 * Defines the base class for scene objects. It holds a name, selection and lock flags, a style and
 * a numeric id, and declares the abstract drawing, hit-testing, XML and transform members each
 * kind of object supplies. Ids come from one static counter shared by all subclasses. The base XML
 * helpers write and read only the id and lock flag, and reading moves the counter past any loaded
 * id. Hitinfo carries a hit test's outcome, and its defaults mean nothing was hit.
 */
using System.Drawing;
using System.Xml;

namespace ScenseBase
{
    /// <summary>
    /// 图形对象类型
    /// </summary>
    public enum Object_Type
    {
        Object_Platform
    }

    /// <summary>
    /// 户型风格
    /// </summary>
    public class HouseStyle
    {
    }

    /// <summary>
    /// 碰撞状态
    /// </summary>
    public enum HIT_STATE
    {
        hits_none,
        hits_object,
        hits_endpoint
    }

    /// <summary>
    /// 碰撞结果
    /// </summary>
    public class Hitinfo
    {
        public HIT_STATE m_hitstate = HIT_STATE.hits_none;
        public DrawObject m_hitobject = null;
        public PointH m_hitpoint = null;
    }

    /// <summary>
    /// 场景中图形对象的基类
    /// </summary>
    public abstract class DrawObject
    {
        /// <summary>
        /// Next id to hand out; each constructor takes one and advances it, so ids start at 1 and
        /// rise across all objects in the process.
        /// </summary>
        private static int s_nextID = 1;

        #region 变量
        protected Scene m_scene;
        protected string m_name;
        /// <summary>
        /// 当前画布
        /// </summary>
        protected Graphics m_g;
        public string ClassName = "";
        public bool isMove = true;
        /// <summary>
        /// In-place transform helper available to derived classes.
        /// </summary>
        protected cal cal = new cal();

        private Object_Type m_type;
        private HouseStyle m_style;
        private bool m_selected = false;
        private bool m_isLock = false;
        private int m_id;
        #endregion 变量

        protected DrawObject(Scene sc, string name)
        {
            m_scene = sc;
            m_name = name;
            m_id = s_nextID++;
        }

        #region 基本属性
        public void settype(Object_Type type)
        {
            m_type = type;
        }

        public string getname()
        {
            return m_name;
        }

        public void setname(string name)
        {
            m_name = name;
        }

        public void ChangeStyle(HouseStyle hs)
        {
            m_style = hs;
        }

        public bool isSelected()
        {
            return m_selected;
        }

        /// <summary>
        /// 编辑器选中或取消选中
        /// </summary>
        public void setSelected(bool selected)
        {
            m_selected = selected;
        }

        public bool GetIsLock()
        {
            return m_isLock;
        }

        public int getObjectID()
        {
            return m_id;
        }

        /// <summary>
        /// 把基本状态复制到 target（编号除外）
        /// </summary>
        public void CopyBase(DrawObject target)
        {
            // The id, selection state, scene and canvas are not copied, so the target keeps its
            // own identity and drawing context.
            target.m_name = m_name;
            target.ClassName = ClassName;
            target.isMove = isMove;
            target.m_type = m_type;
            target.m_style = m_style;
            target.m_isLock = m_isLock;
        }

        /// <summary>
        /// 写编号与锁定状态
        /// </summary>
        public void SavetBaseXml(XmlElement element)
        {
            element.SetAttribute("id", m_id.ToString());
            // Lock is written with bool.ToString, giving True or False, which bool.TryParse in
            // LoadBaseXml reads back.
            element.SetAttribute("lock", m_isLock.ToString());
        }

        /// <summary>
        /// 读编号与锁定状态，之后新建的对象编号仍不重复
        /// </summary>
        public void LoadBaseXml(XmlElement element)
        {
            int id;
            if (int.TryParse(element.GetAttribute("id"), out id))
            {
                m_id = id;
                // Raising the counter past a loaded id keeps later objects from sharing it:
                // loading id 41 while the counter is 10 moves it to 42, while a lower id leaves
                // the counter alone.
                if (id >= s_nextID) s_nextID = id + 1;
            }
            // A missing or unparsable lock attribute leaves the object unlocked, since TryParse
            // sets false on failure.
            bool.TryParse(element.GetAttribute("lock"), out m_isLock);
        }
        #endregion 基本属性

        #region 抽象成员
        public abstract RectangleF getRect();
        public abstract DrawObject clone();
        public abstract bool loadfromxml(XmlNode Module);
        public abstract XmlNode savetoxml(XmlDocument outdoc);
        public abstract Hitinfo isHit(PointH p, float w = 75.0f, bool bAddSelect = true);
        public abstract bool onhitrect(RectangleF selectrec);
        public abstract void onProperty();
        public abstract void draw();
        public abstract void DrawHouseImage(Graphics graph);
        public abstract void Move(PointH p);
        public abstract void Move(PointH center, PointH p);
        public abstract void rotate(float angle);
        public abstract void rotate(PointH center, float angle);
        public abstract void mirror(PointH center, Mirror_Type mirrortype = Mirror_Type.None);
        public abstract void scale(float scale);
        #endregion 抽象成员
    }
}
