/*
 * Models a floor platform in a 2D plan. It draws the platform, loads and saves it as XML,
 * hit-tests it, and moves, mirrors and rotates its outline. The outline lives in Y_points. For
 * shape type 0 these are polygon vertices. For type 1 the first point is the circle's center and
 * the second lies on its rim, so their distance is the radius. New_CalCenter derives the bounding
 * rectangle and center from those points, and most edits call it afterwards so drawing,
 * hit-testing and the detail panel see current values. While Y_isAdd is set, drawing appends
 * Y_lastpoint as a live vertex and shows a dimension for that edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ScenseBase;
using CYNENORTextLine;
using CXML_XMLHelper;
namespace SolbeNex
{
    public class Platform : DrawObject
    {
        /// <summary>
        /// 面块（无厚度）坐标集合
        /// </summary>
        [Obsolete("", true)]
        private PointF[] Y_pts = null;

        #region 变量
        /// <summary>
        /// 是否显示脚线
        /// </summary>
        public int Y_havefoot = 0;

        /// <summary>
        /// 地台类型。默认为0。0---长方形，1---圆形。
        /// </summary>
        public int Y_Type = 0;

        /// <summary>
        /// 面块多边形顶点集。
        /// </summary>
        private List<PointH> Y_points = new List<PointH>();

        /// <summary>
        /// 厚度
        /// </summary>
        float Y_thickness = 200;

        #region 显示尺寸对象 尺寸
        /// <summary>
        /// Filled by YYF_SetTextLine while a new edge is being drawn; it stays hidden until then.
        /// </summary>
        public TextLine Y_textlineOne = null;//顶线的标注
        public TextLine Y_textlineTwo = null;//底线的标注
        /// <summary>
        /// The cursor position during creation. It stays null until SetLastPoint is called, and
        /// drawing appends it whenever Y_isAdd is true.
        /// </summary>
        private PointH Y_lastpoint = null;
        /// <summary>
        /// While true, draw uses Y_lastpoint as an extra vertex (or as the circle's rim), so
        /// SetLastPoint must have been called first.
        /// </summary>
        public bool Y_isAdd = false;
        #endregion 显示尺寸对象 尺寸

        #region 地台造型
        /// <summary>
        /// 截面造型特征
        /// </summary>
        public string Y_sect = "";
        #endregion 地台造型

        /// <summary>
        /// 多边形边框的矩形
        /// </summary>
        private RectangleF m_BodyRect = new RectangleF();
        /// <summary>
        /// 多边形边框矩形的中心坐标。用于移动、选择核心
        /// </summary>
        PointH m_Center = new PointH();

        #region 主菜单信息 2019年12月15日 20:11:36 方法
        /// <summary>
        /// 属性数据对象
        /// （Model_Name）（cbase里续的属性名） -> （key : (属性名) ， Info : (属性值) ,....）
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> N_OtherInfos = new Dictionary<string, Dictionary<string, string>>();
        #endregion 主菜单信息 2019年12月15日 20:11:36 方法

        /// <summary>
        /// 顶线到底线的厚度
        /// </summary>
        public float ZsLine_height = 100;
        /// <summary>
        /// 脚线的厚度
        /// </summary>
        public float ZsLine_depth = 10;

        /// <summary>
        /// ZsLine的3维数据
        /// </summary>
        public string Zsline_data3D = "";

        /// <summary>
        /// 底线
        /// </summary>
        float Y_elev = 0;

        /// <summary>
        /// 地台3D 3维数据 2019年12月18日 15:30:06
        /// </summary>
        public string Y_data3D = "";

        #endregion 变量

        #region 构造函数
        /// <summary>
        /// Applies the scene's current house style and disables isMove before creating the two
        /// dimension lines.
        /// </summary>
        public Platform(Scene sc, string name) : base(sc, name)
        {
            ClassName = "Platform";
            settype(Object_Type.Object_Platform);
            HouseStyle hs = m_scene.getcurHouseStyle();
            ChangeStyle(hs);
            this.isMove = false;

            // Both dimension lines start hidden; YYF_SetTextLine turns one on when it positions
            // it.
            Y_textlineOne = new TextLine(m_scene, "尺寸");
            Y_textlineOne.Visible = false;
            Y_textlineTwo = new TextLine(m_scene, "尺寸");
            Y_textlineTwo.Visible = false;
        }
        #endregion 构造函数

        #region 复制方法
        /// <summary>
        /// Copies only thickness, center, bounds, elevation, section and shape type. The vertices
        /// are copied separately by clone.
        /// </summary>
        public void setByoldPlatform(Platform oldgrund)
        {
            Y_thickness = oldgrund.thickness;//地台的厚度

            // Cloned so that a later New_CalCenter on the copy, which changes m_Center in place,
            // does not move the original's center.
            Center = oldgrund.Center.Clone();//中心点
            // RectangleF is a struct, so this assignment gives the copy its own rectangle.
            BodyRect = oldgrund.BodyRect;
            elev = oldgrund.elev;//底线的标高

            Y_sect = oldgrund.Y_sect;//截面造型特征
            Y_Type = oldgrund.Y_Type;
        }
        #endregion 复制方法

        #region 函数

        public PointH Center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        /// <summary>
        /// 设地台的名称
        /// </summary>
        public string GroundName
        {
            get { return getname(); }
            set { setname(value); }
        }

        /// <summary>
        /// 克隆多边形。
        /// </summary>
        /// <returns>多边形 集合</returns>
        public List<PointH> Clone_Points()
        {
            // Returns deep copies, so callers can edit the result without changing this platform's
            // outline.
            List<PointH> pts = new List<PointH>();
            foreach (PointH point in Points)
            {
                pts.Add(point.Clone());
            }
            return pts;
        }

        private List<PointH> getPoints()
        {
            // Hands out the live list, not a copy.
            return Y_points;
        }

        public void SetLastPoint(PointH pt)
        {
            // Copies the coordinates into a new PointH, so later changes to the caller's point do
            // not move the preview point.
            Y_lastpoint = new PointH(pt.X, pt.Y, pt.Z);
        }

        /// <summary>
        /// 添加点，已存在的点不重复添加，并重新计算中心
        /// </summary>
        /// <param name="pt"></param>
        public void AddPoint(PointH pt, bool settext = true)
        {
            // A point that CalTool.CheckInPoint finds already in the list is not added again. The
            // center is recomputed either way, but New_CalCenter does nothing until a polygon has
            // three points or a circle has two.
            if (!CalTool.CheckInPoint(pt, Y_points))//2014年3月26日 检测是否重复
            {
                Y_points.Add(pt);
            }
            New_CalCenter();
        }

        /// <summary>
        /// 更新点操作  2017-1-7
        /// </summary>
        /// <param name="old">被替换的点</param>
        /// <param name="newpt">需替换的点</param>
        /// <param name="index">点的索引 有此传入 则直接根据索引修改；默认值-1 则不修改</param>
        /// <returns></returns>
        public bool UpPoint(PointH old, PointH newpt, int index = -1)
        {
            bool issuc = false;
            // Updates happen only when an index is given, so the default of -1 leaves everything
            // unchanged and returns false. An index outside the list makes the List indexer throw.
            if (index != -1)
            {
                if (Y_points[index].Equals(old))
                {
                    // Only X and Y are overwritten in place, so the vertex keeps its Z and its
                    // position in the list. Center and BodyRect are left as they were.
                    Y_points[index].X = newpt.X;
                    Y_points[index].Y = newpt.Y;
                    issuc = true;
                }
            }
           
            // 如果状态被修改 则重新计算弧度
            if (issuc)
                Helper_DrawGraph.N_SetPointsIsArc(Y_points);
            return issuc;
        }

        public float thickness
        {
            get { return Y_thickness; }
            set { Y_thickness = value; }
        }

        public override RectangleF getRect()
        {
            // Recomputed first so the returned rectangle matches the current points.
            New_CalCenter();
            return m_BodyRect;
        }

        public List<PointH> Points
        {
            // The setter swaps the whole list reference and does not recompute the center or
            // bounds.
            get { return Y_points; }
            set { Y_points = value; }
        }

        public RectangleF BodyRect
        {
            get { return m_BodyRect; }
            set { m_BodyRect = value; }
        }

        public override DrawObject clone()
        {
            // Builds the copy in three steps: base state through CopyBase, deep-copied vertices,
            // then the remaining fields through setByoldPlatform.
            Platform grund = new Platform(m_scene, m_name);
            CopyBase(grund);

            grund.Points = new List<PointH>();
            if (Y_points.Count > 0)
            {
                for (int j = 0; j < Y_points.Count; j++)
                {
                    grund.Points.Add(Y_points[j].Clone());
                }
            }

            grund.setByoldPlatform(this);
            return grund;
        }

        /// <summary>
        /// 底线
        /// </summary>
        public float elev
        {
            get { return Y_elev; }
            set { Y_elev = value; }
        }

        public void loadimg(string strpath)
        {
        }

        public override bool loadfromxml(XmlNode Module)
        {
            // Any exception during reading makes this return false, including a missing element or
            // attribute and a number that does not parse. Fields read before the failure keep
            // their new values.
            try
            {
                //N_OtherInfos信息读取
                N_OtherInfos.Clear();
                //加载基本属性
                LoadBaseXml((XmlElement)Module);
                //地台
                XmlElement platformelement = (XmlElement)Module.SelectSingleNode("platform");
                // The platform element's extra data goes into N_OtherInfos. Its "Info" value is
                // passed to the scene's New_DownLoadNotFile_ForTieTu.
                var platformData = XMLHelper.New_GetOtherData(platformelement, "");
                XMLHelper.New_GetOtherDatas(N_OtherInfos, "base_object_class", platformData);
                string platformTexture = XMLHelper.New_GetDictionaryData(platformData, "Info");
                m_scene.New_DownLoadNotFile_ForTieTu(platformTexture);
                // If the attribute is missing, GetAttribute returns an empty string, float.Parse
                // throws, and the load returns false.
                Y_thickness = float.Parse(platformelement.GetAttribute("thickness"));

                //现在传的是Z坐标
                PointH position = PointTool.getPoint("position", platformelement, ',');
                // A nonzero Z in position takes precedence over the elev attribute. For example,
                // position "100,200,30" gives 30, while "100,200,0" with elev="50" gives 50.
                if (position.Z != 0)
                {
                    Y_elev = position.Z;
                }
                else
                {
                    Y_elev = float.Parse(platformelement.GetAttribute("elev"));
                }
                // Required here even when a ZsLine element follows, because an unparsable value
                // aborts the load.
                Y_havefoot = int.Parse(platformelement.GetAttribute("hasfoot"));
                Y_Type = (platformelement.GetAttribute("shapetype") == "circle") ? 1 : 0;
                XmlElement sectionElement = (XmlElement)Module.SelectSingleNode("section");
                // If there is no section element, sectionElement is null, the next call throws,
                // and the catch returns false.
                XmlElement outerboundaryElement = (XmlElement)sectionElement.SelectSingleNode("outerboundary");
                if (Y_Type == 0)
                {
                    if (outerboundaryElement != null)
                    {
                        XmlNodeList vertexs = outerboundaryElement.GetElementsByTagName("vertex");
                        #region 顶点
                        // savetoxml writes each pos from the first vertex and the current point,
                        // and writes position as the first vertex. For that reason each vertex is
                        // read here with position as its base.
                        for (int i = 0; i < vertexs.Count; i++)
                        {
                            XmlElement vertex = (XmlElement)vertexs[i];
                            PointH point = PointTool.getPoint(position, "pos", vertex, ',');
                            point = Helper_DrawGraph.GetXMLData(vertex, point);
                            // Going through AddPoint drops duplicate vertices and recomputes the
                            // bounds after each one.
                            AddPoint(point.Clone());
                        }

                        #endregion
                    }
                    // Arc flags are set once all vertices are in, because they depend on
                    // neighbouring points.
                    Helper_DrawGraph.N_SetPointsIsArc(Y_points);
                }
                else
                {
                    // The circle is rebuilt as a center plus a rim point on +X. For example,
                    // position (1000,500) with radius 300 gives points (1000,500) and (1300,500),
                    // and New_CalCenter then sets the rect to (700,200,600,600).
                    AddPoint(new PointH(position.X, position.Y));
                    XmlElement cirNode = (XmlElement)outerboundaryElement.SelectSingleNode("shape");
                    float rad = float.Parse(cirNode.GetAttribute("radius"));
                    AddPoint(new PointH(position.X + rad, position.Y));
                }
                //脚线folot
                XmlElement footElement = (XmlElement)Module.SelectSingleNode("ZsLine");
                // The foot line is optional. When it is present, its "Exists" value replaces the
                // hasfoot flag read above.
                if (footElement != null)
                {
                    //N_OtherInfos信息读取
                    var footData = XMLHelper.New_GetOtherData(footElement, "");
                    XMLHelper.New_GetOtherDatas(N_OtherInfos, "base_object_class_zsline", footData);
                    string footTexture = XMLHelper.New_GetDictionaryData(footData, "Info");
                    m_scene.New_DownLoadNotFile_ForTieTu(footTexture);
                    Y_havefoot = int.Parse(footElement.GetAttribute("Exists"));
                    Y_sect = footElement.GetAttribute("Sect");
                    ZsLine_height = float.Parse(footElement.GetAttribute("height"));
                    ZsLine_depth = float.Parse(footElement.GetAttribute("depth"));
                    // Kept as raw XML and written back unchanged by savetoxml.
                    Zsline_data3D = footElement.InnerXml;
                }

                XmlElement data3DElement = (XmlElement)Module.SelectSingleNode("data3D");
                if (data3DElement != null)
                {
                    this.Y_data3D = data3DElement.InnerText;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override XmlNode savetoxml(XmlDocument outdoc)
        {
            // A polygon with fewer than three vertices is not saved; the method returns null for
            // the caller to handle.
            if (Y_Type != 1 && Y_points.Count < 3) return null;
            XmlElement platformNode = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "object", "");
            //基本属性
            SavetBaseXml(platformNode);

            string name = (Y_Type == 0) ? "地台" : "圆形地台";
            platformNode.SetAttribute("name", name);//地台
            platformNode.SetAttribute("class", "platform");//地台

            //地台
            XmlElement platformElement = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "platform", "");
            //N_OtherInfos 信息写入
            XMLHelper.New_SetOtherData(platformElement, "base_object_class", N_OtherInfos);
            platformElement.SetAttribute("thickness", Y_thickness.ToString());
            platformElement.SetAttribute("elev", Y_elev.ToString());//增加标高-Y 2013年3月26日

            // position is the first vertex with Z set to the elevation. On load, a nonzero Z
            // restores elev directly; a zero Z falls back to the elev attribute written above, so
            // the value survives either way.
            PointH currentpoint = Y_points[0].Clone();
            currentpoint.Z = Y_elev;
            platformElement.SetAttribute("position", PointTool.getPoint(currentpoint, ','));

            string type = Y_Type == 0 ? "polyline" : "circle";
            platformElement.SetAttribute("shapetype", type);//polyline多边形
            platformNode.AppendChild(platformElement);

            platformElement.SetAttribute("hasfoot", Y_havefoot.ToString());

            XmlElement sectionElement = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "section", "");
            platformNode.AppendChild(sectionElement);
            XmlElement outerBoundElement = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "outerboundary", "");
            sectionElement.AppendChild(outerBoundElement);

            // The shape carries either the polygon vertices or, for a circle, only the radius.
            XmlElement shapeElement = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "shape", "");
            shapeElement.SetAttribute("type", type);
            if (Y_Type == 0)
            {
                bool hasArc = false;
                foreach (var pp in Points)
                {
                    XmlElement vertexNode = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "vertex", "");
                    // bulge is always written as "0"; any arc data for a vertex is added by
                    // Helper_DrawGraph.SetXMLData.
                    vertexNode.SetAttribute("bulge", "0");//凸度

                    vertexNode.SetAttribute("pos", PointTool.getXingDuiPoint(Y_points[0], pp));
                    if (Helper_DrawGraph.SetXMLData(vertexNode, pp))
                    {
                        hasArc = true;
                    }
                    shapeElement.AppendChild(vertexNode);
                }
                // flag="1" is set only when at least one vertex reported arc data.
                if (hasArc) shapeElement.SetAttribute("flag", "1");
            }
            else//圆形此处的半径是保持不变性的。
            {
                // The radius is rounded to two decimals. For example, points (0,0) and (3,4) give
                // 5.
                double radius = Math.Round(CalTool.GetLineLength(Y_points[0], Y_points[1]), 2);
                shapeElement.SetAttribute("radius", radius.ToString());
            }
            outerBoundElement.AppendChild(shapeElement);
            //脚线
            XmlElement footElement = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "ZsLine", "");
            //N_OtherInfos 信息写入
            XMLHelper.New_SetOtherData(footElement, "base_object_class_zsline", N_OtherInfos);
            footElement.SetAttribute("Exists", Y_havefoot.ToString());
            footElement.SetAttribute("Sect", Y_sect);
            footElement.SetAttribute("height", ZsLine_height.ToString());
            footElement.SetAttribute("depth", ZsLine_depth.ToString());
            footElement.InnerXml = Zsline_data3D;
            platformNode.AppendChild(footElement);

            //材质
            XmlElement mtElement = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "material", "");
            platformNode.AppendChild(mtElement);

            XmlElement data3DNode = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "data3D", "");
            data3DNode.InnerText = this.Y_data3D;
            platformNode.AppendChild(data3DNode);

            return platformNode;
        }
        #endregion 函数

        #region 图形函数

        #region 检测碰撞
        public override Hitinfo isHit(PointH p, float w = 75.0f, bool bAddSelect = true)
        {
            // Returns an empty Hitinfo when nothing matches. A polygon with fewer than three
            // points therefore never reports a hit.
            Hitinfo hitinfo = new Hitinfo();

            if (Y_Type == 0)
            {
                if (Y_points.Count > 2)
                {
                    // Vertices are checked first. A non-null result from New_GetMinLength with
                    // tolerance 100 counts as an endpoint hit at the returned point, ahead of any
                    // interior test.
                    var newP = CalTool.New_GetMinLength(Y_points, p, 100.0);
                    if (newP != null)
                    {
                        hitinfo.m_hitstate = HIT_STATE.hits_endpoint;
                        hitinfo.m_hitobject = this;
                        hitinfo.m_hitpoint = newP;
                    }
                    else
                    {
                        // The interior test uses the closed outline path as a region; both are
                        // disposed by the using blocks.
                        using (GraphicsPath path = Helper_DrawGraph.N_GetClosePath(Y_points))
                        using (Region region = new Region(path))
                        {

                            if (region.IsVisible((PointF)p))
                            {

                                hitinfo.m_hitstate = HIT_STATE.hits_object;
                                hitinfo.m_hitobject = this;
                                hitinfo.m_hitpoint = p;
                            }
                        }
                    }
                }
            }
            else
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    // A circle is tested against the ellipse in BodyRect, so this depends on
                    // New_CalCenter having built that rect.
                    path.AddEllipse(BodyRect);
                    using (Region region = new Region(path))
                    if (region.IsVisible((PointF)p))
                    {

                        hitinfo.m_hitstate = HIT_STATE.hits_object;
                        hitinfo.m_hitobject = this;
                        hitinfo.m_hitpoint = p;
                    }
                }
            }

            return hitinfo;
        }
        #endregion 检测碰撞

        #region 框选
        /// <summary>
        /// 矩形框选 点的框选（和背景墙/背景柜基本上一致）
        /// </summary>
        /// <param name="selectrec">框选范围 矩形</param>
        /// <returns></returns>
        public override bool onhitrect(RectangleF selectrec)
        {
            // Every vertex must lie inside the rectangle. For a circle only the center and rim
            // point are tested, so the selection can succeed while part of the circle lies
            // outside.
            if (Y_points.Count < 1)
                return false;//非法
            
            PointF[] _points = new PointF[Y_points.Count];
            bool new_Is_Select = true;
            for (var i = 0; i < Y_points.Count; i++)
            {
                _points[i] = (PointF)Y_points[i];//就算没加尺寸线 也应该是正确的
                if (!selectrec.Contains(_points[i])) new_Is_Select = false;
            }
            return new_Is_Select;
        }
        #endregion 框选

        #region 显示属性窗口
        public override void onProperty()
        {
        } 
        #endregion 显示属性窗口

        #region 画
        /// <summary>
        /// 画一次
        /// </summary>
        public void DrawWin()
        {
            // Draws onto the scene's window graphics and disposes them afterwards. draw() below
            // uses getGraphics and does not dispose them.
            m_g = m_scene.getWinGraphics();
            inDraw();
            m_g.Dispose();
        }

        /// <summary>
        /// 画绑定的 一次
        /// </summary>
        public override void draw()
        {
            m_g = m_scene.getGraphics();
            inDraw();
        }

        /// <summary>
        /// 内部画函数
        /// </summary>
        /// <param name="g">画布引用</param>
        public void draw(Graphics g)
        {
            if (Y_points.Count < 1) return;

            #region  填充 初始化

            // Fill and border come from the scene's color settings; the border also depends on
            // whether a point is being added.
            SolidBrush backbrush = m_scene.draw_Color.Get_Platform_Fill_Color(this.isSelected());

            Pen borderpen = m_scene.draw_Color.Get_Platform_Border_Color(this.isSelected(), Y_isAdd);
            #endregion  填充 初始化

            if (Y_Type == 0)//默认长方形
            {
                #region 长方形地台

                #region 点的集合
                // A new list is used so that appending the preview point does not change Y_points.
                List<PointH> pts = new List<PointH>();
                foreach (PointH pt in Y_points)
                {
                    pts.Add(pt);
                }
                if (Y_isAdd)            //判定是否可以添加点
                {
                    pts.Add(Y_lastpoint);
                    // The dimension spans the last committed vertex to the cursor point.
                    YYF_SetTextLine(Y_textlineOne, Y_points.Last(), Y_lastpoint);  //设置尺寸格式
                }
                #endregion 点的集合

                #region 画形状

                // N_GetClosePath also receives g and the border pen. This method then only fills
                // the path and disposes it.
                GraphicsPath path = Helper_DrawGraph.N_GetClosePath(pts,g, borderpen);//按照点的集合 统一的路径
                g.FillPath(backbrush, path);
                path.Dispose();
                #endregion 画形状
                #endregion 长方形地台
            }
            else//圆形地台
            {
                #region 圆形地台

                if (Y_isAdd)
                {
                    // While drawing a circle, the radius runs from the center to the cursor, and
                    // the rect is truncated to ints. For example, center (100.7,50) with cursor
                    // (200.7,50) gives rad 100 and rect (0,-50,200,200).
                    double rad = CalTool.GetLineLength(Y_points[0], Y_lastpoint);
                    BodyRect = new Rectangle((int)(Y_points[0].X - rad), (int)(Y_points[0].Y - rad), (int)(rad * 2), (int)(rad * 2));
                    /*尺寸*/
                    YYF_SetTextLine(Y_textlineOne, Y_points.Last(), Y_lastpoint);  //设置尺寸格式
                }
                g.DrawEllipse(borderpen, BodyRect);
                g.FillEllipse(backbrush, BodyRect);
                #endregion 圆形地台
            }

            //尺寸标注
            if (this.isSelected())
            {
                // The label is placed 250 left and 100 above the bounding-box center and uses the
                // border color.
                using (Font font = new Font("黑体", 10))
                using (SolidBrush textbrush = new SolidBrush(borderpen.Color))
                    g.DrawString("地台", font, textbrush, m_Center.X - 250, m_Center.Y - 100);
            }
        }

        private void inDraw()
        {
            draw(m_g);
        }

        public override void DrawHouseImage(Graphics graph)
        {
            // Renders onto the graphics the caller supplies, which this method does not dispose.
            draw(graph);
        }
        #endregion 画

        #region 几何变化

        #region 移动
        /// <summary>
        /// 向某个点移动物体
        /// </summary>
        /// <param name="p">目标点</param>
        public override void Move(PointH p)
        {
            // Uses the stored center as the base point, so the platform's center ends up at p.
            Move(m_Center, p);
        }

        /// <summary>
        /// 以某个指定基点 移动物体
        /// </summary>
        /// <param name="center">基点</param>
        /// <param name="p">移动到的点</param>
        public override void Move(PointH center, PointH p)
        {
            // Only X and Y are offset. For example, center (100,100) and p (150,80) give offset
            // (50,-20), which is applied to every vertex.
            PointH offset = new PointH(p.X - center.X, p.Y - center.Y);

            foreach (PointH point in Y_points)
            {
                cal.Translate(offset, point);
            }

            New_CalCenter();

        } 
        #endregion 移动

        #region 旋转
        public override void rotate(float angle)
        {
        }

        #endregion 旋转

        #region 镜像
        /// <summary>
        /// 镜像变化
        /// </summary>
        /// <param name="center">基点</param>
        public override void mirror(PointH center, Mirror_Type mirrortype = Mirror_Type.None)
        {
            // After mirroring, arc flags are recomputed only when some vertex is not of line type.
            bool hasArc = false;
            foreach (var p1 in Y_points)
            {
                cal.mirror(center, p1, mirrortype);   //计算对称变换 X/Y轴镜像   

                if (p1.N_Type != PointHType.line)
                {
                    hasArc = true;
                }
            }
            if (hasArc)
            {
                Helper_DrawGraph.N_SetPointsIsArc(Y_points);
            }

            New_CalCenter();
        }
        #endregion 镜像

        #region 旋转
        public override void rotate(PointH center, float angle)
        {
            foreach (var p1 in Y_points)
            {
                cal.Angle(center, angle, p1);   //转换角度
            }
            // The cached center is rotated with the vertices; a circle's BodyRect is rebuilt
            // from its rotated points, since it is drawn and hit-tested from that rect.
            cal.Angle(center, angle, m_Center);   //转换角度
            if (Y_Type == 1) New_CalCenter();
        }
        #endregion 旋转

        #region 缩放
        /// <summary>
        /// 缩放函数
        /// </summary>
        /// <param name="scale">比例缩放系数</param>
        public override void scale(float scale)
        {
        }
        #endregion 缩放

        #endregion 几何变化

        #endregion 图形函数

        #region 添加文字标注
        /// <summary>
        ///  查找起点 当前点 以及终点
        /// </summary>
        /// <param name="p">当前点</param>
        /// <returns>返回 起点 ，当前点，终点，组成的 list </returns>
        public List<PointH> YYF_FindNextAndPreviousPoint(PointH p)
        {
            // Neighbours wrap around the outline. With four points and p equal to Points[0], the
            // result is copies of Points[3], Points[0] and Points[1]. If no point equals p, the
            // list comes back empty.
            List<PointH> ptn = new List<PointH>();
            int size = Points.Count;
            for (int i = 0; i < size; i++)
            {
                if (Points[i].Equals(p))
                {
                    if (i == 0)
                    {
                        ptn.Add(Points[size - 1].Clone());
                        ptn.Add(Points[0].Clone());
                        ptn.Add(Points[1].Clone());
                        break;
                    }
                    else if (i == size - 1)
                    {
                        ptn.Add(Points[i - 1].Clone());
                        ptn.Add(Points[i].Clone());
                        ptn.Add(Points[0].Clone());
                        break;
                    }
                    else
                    {
                        ptn.Add(Points[i - 1].Clone());
                        ptn.Add(Points[i].Clone());
                        ptn.Add(Points[i + 1].Clone());
                        break;
                    }
                }
            }
            return ptn;
        }

        /// <summary>
        /// 赋值显示尺寸所需要的点
        /// </summary>
        /// <param name="txtline"></param>
        /// <param name="startp"></param>
        /// <param name="endp"></param>
        public void YYF_SetTextLine(TextLine txtline, PointH startp, PointH endp)
        {
            txtline.startPt = startp;
            txtline.endPt = endp;
            PointH centerPt = CalTool.GetPointCenter(startp, endp);
            // The label sits 200 right and 200 down from the midpoint. For example, start (0,0)
            // and end (1000,0) put it at (700,200).
            txtline.positionPt = new PointH(centerPt.X + 200, centerPt.Y + 200);
            txtline.Visible = true;
            txtline.DimSelect();
        }

        /// <summary>
        /// 返回画一条线时候存储的点
        /// </summary>
        /// <returns></returns>
        public PointH GetLastPoint()
        {
            return Y_lastpoint;
        }
        #endregion 添加文字标注

        #region 计算中心值
        /// <summary>
        /// 计算中心值
        /// </summary>
        public void New_CalCenter()
        {
            // With too few points (under two for a circle, under three for a polygon), the rect
            // and center keep their previous values.
            if (Y_Type == 1)//圆形
            {
                if (Y_points.Count > 1)
                {
                    float x = Y_points.First().X; float y = Y_points.First().Y;
                    // Changes the existing m_Center object rather than replacing it.
                    m_Center.X = x; m_Center.Y = y;

                    float rad = Convert.ToSingle(CalTool.GetLineLength(x, y, Y_points[1].X, Y_points[1].Y));
                    m_BodyRect = new RectangleF(x - rad, y - rad, rad * 2, rad * 2);
                }
            }
            else
            {
                if (Y_points.Count > 2)
                {
                    // For a polygon, the center is the midpoint of the bounding box, not the area
                    // centroid. For example, (0,0), (400,0), (400,300) give rect (0,0,400,300) and
                    // center (200,150).
                    float x_min = Y_points.Min(x => x.X);
                    float y_min = Y_points.Min(x => x.Y);
                    float x_max = Y_points.Max(x => x.X);
                    float y_max = Y_points.Max(x => x.Y);

                    m_BodyRect = new RectangleF(x_min, y_min, x_max - x_min, y_max - y_min);

                    m_Center.X = (x_max + x_min) / 2;
                    m_Center.Y = (y_max + y_min) / 2;
                }
            }
        }
        #endregion 计算中心值

        #region 明细信息
        /// <summary>
        /// 将地台的明细信息写入场景的点击消息，并显示元素栏
        /// </summary>
        internal void New_GetDetailValue()
        {
            m_scene.New_ClickMessage.optype = ClassName;
            m_scene.New_ClickMessage.N_IsLock = GetIsLock();
            // getRect recomputes the bounds first. The element bar is shown at their top-left
            // corner.
            RectangleF rect = getRect();
            m_scene.New_ShowEleBar(new PointH(rect.X, rect.Y));
            m_scene.New_ClickMessage.Y_N_Name = "地台";
            m_scene.New_ClickMessage.Y_N_Pid3D = getObjectID().ToString();
            // Width and depth come from the bounding box, thickness gives the height, and the
            // elevation is reported as Z. All angles are reported as 0.
            m_scene.New_ClickMessage.Y_N_Kuan = m_BodyRect.Width;
            m_scene.New_ClickMessage.Y_N_Sheng = m_BodyRect.Height;
            m_scene.New_ClickMessage.Y_N_Gao = thickness;
            m_scene.New_ClickMessage.Y_N_X = rect.X;
            m_scene.New_ClickMessage.Y_N_Y = rect.Y;
            m_scene.New_ClickMessage.Y_N_Z = Y_elev;
            m_scene.New_ClickMessage.Y_N_XAng = 0;
            m_scene.New_ClickMessage.Y_N_YAng = 0;
            m_scene.New_ClickMessage.Y_N_ZAng = 0;
            m_scene.New_ClickMessage.Y_Length = m_BodyRect.Width;
            m_scene.New_ClickMessage.Y_Width = m_BodyRect.Height;
            m_scene.New_ClickMessage.Y_Heigth = Y_thickness;
            m_scene.New_ClickMessage.Y_Elev = Y_elev;
            m_scene.New_ClickMessage.HasZsline = Y_havefoot;
            m_scene.New_ClickMessage.ZsLine_depth = ZsLine_depth;
            m_scene.New_ClickMessage.ZsLine_height = ZsLine_height;
            m_scene.New_ClickMessage.Y_Elev = Y_elev;
            m_scene.New_ClickMessage.Y_Heigth = Y_thickness;
            m_scene.New_ClickMessage.ZsLine_Sect = Y_sect;
            m_scene.New_ClickMessage.Y_OptName = "地台";
        }
        #endregion 明细信息

        #region 移动方法
        /// <summary>
        /// 异形地台拖拽方法
        /// </summary>
        /// <param name="dps"></param>
        public void New_MoveBody(PointH dps)
        {
            // dps is applied directly as the offset, unlike Move, which subtracts a base point.
            // Arc flags and bounds are then rebuilt.
            foreach (var point in Y_points)
            {
                cal.Translate(dps, point);
            }
            Helper_DrawGraph.N_SetPointsIsArc(Y_points);
            New_CalCenter();
        }

        /// <summary>
        /// 重新计算所有点状态
        /// </summary>
        public void N_ReCal_Points()
        {
            // Arc flags are recomputed before the center, the same order used after other vertex
            // edits.
            Helper_DrawGraph.N_SetPointsIsArc(Y_points);
            New_CalCenter();
        }

        /// <summary>
        /// 移除点 2017-3-29
        /// </summary>
        /// <param name="i"></param>
        public void N_RemovePT(int i)
        {
            // Only polygons are changed. Circles ignore this call.
            if (Y_Type == 0)
            {
                // 如果核心剩下的点集数目小于3  则无效操作 并给予提示
                if (!(Y_points.Count > 3))
                {
                    MessageBox.Show("至少保证有三个点");
                    return;
                }

                // 满足条件则移除  
                if (i < Y_points.Count && i >= 0)
                {
                    Y_points.RemoveAt(i);

                    N_ReCal_Points();
                }
            }
        }

        /// <summary>
        /// 添加点 2017-3-30
        /// </summary>
        /// <param name="addPt">要插入的点</param>
        /// <param name="i">插入的位置</param>
        public void N_AddPT(PointH addPt, int i)
        {
            if (Y_Type == 0)
            {
                // 满足条件则插入  
                if (i >= 0 && i <= Y_points.Count)
                {

                    Y_points.Insert(i, addPt);

                    N_ReCal_Points();
                }
            }
        }
        #endregion 移动方法
    }

    /// <summary>
    /// 地台对象的状态
    /// </summary>
    enum PlatformOP : byte
    {
        /// <summary>
        /// Later members take the consecutive values 1 to 6 in declaration order, so inserting or
        /// reordering members changes their byte values.
        /// </summary>
        S_CREAT_NO = 0,//地台未创建
        S_CREAT_FIRST,//地台创建中，此时应该进入面面块创建状态1
        S_CREAT_NEXT,//地台创建中，此时应该进入面面块创建状态2
        G_SET_MAP,
        G_Move_Point,
        G_Move_Body,
        S_Fast_Create
    };
}
