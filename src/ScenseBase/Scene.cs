/*
 * Wraps a canvas control with a bitmap of the same size that serves as its background image.
 * Everything drawn through getGraphics therefore lands on the control's image and can be saved.
 * The scene also holds the shared colours and the click details shown in a property grid, which is
 * created on first use and kept on the canvas. It also keeps a local folder and a store address
 * from which missing texture files are fetched.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace ScenseBase
{
    /// <summary>
    /// 场景：画布控件上的后台缓冲、颜色、点击消息、元素栏与贴图下载
    /// </summary>
    public class Scene
    {
        #region 变量
        private Control m_canvas;
        private Bitmap m_buffer;
        private Graphics m_graphics;
        private HouseStyle m_curHouseStyle = new HouseStyle();
        private PropertyGrid m_eleBar;

        public DrawColor draw_Color = new DrawColor();
        /// <summary>
        /// 点击对象的明细信息
        /// </summary>
        public ClickMessage New_ClickMessage = new ClickMessage();
        /// <summary>
        /// 贴图文件夹
        /// </summary>
        public string TieTuFolder;
        /// <summary>
        /// 贴图库地址（http 或 file），贴图名接在其后
        /// </summary>
        public string TieTuStore;
        #endregion 变量

        public Scene(Control canvas)
        {
            m_canvas = canvas;
            // A size of at least 1 keeps the Bitmap constructor from rejecting a zero-sized
            // control.
            m_buffer = new Bitmap(Math.Max(1, canvas.Width), Math.Max(1, canvas.Height));
            m_graphics = Graphics.FromImage(m_buffer);
            // The control shows this same bitmap, so saving its BackgroundImage captures what was
            // drawn through m_graphics.
            m_canvas.BackgroundImage = m_buffer;
        }

        public HouseStyle getcurHouseStyle()
        {
            return m_curHouseStyle;
        }

        /// <summary>
        /// 后台缓冲的共用画布，调用者不释放
        /// </summary>
        public Graphics getGraphics()
        {
            return m_graphics;
        }

        /// <summary>
        /// 新建画布窗口的画布，由调用者释放
        /// </summary>
        public Graphics getWinGraphics()
        {
            return m_canvas.CreateGraphics();
        }

        /// <summary>
        /// 在 pt 处显示元素栏，栏中显示 New_ClickMessage
        /// </summary>
        public void New_ShowEleBar(PointH pt)
        {
            // The grid is created once and added to the canvas; later calls only refill, move and
            // show it.
            if (m_eleBar == null)
            {
                m_eleBar = new PropertyGrid();
                m_canvas.Controls.Add(m_eleBar);
            }
            m_eleBar.SelectedObject = New_ClickMessage;
            // Coordinates are truncated to whole pixels.
            m_eleBar.Location = new Point((int)pt.X, (int)pt.Y);
            m_eleBar.Visible = true;
            m_eleBar.BringToFront();
        }

        /// <summary>
        /// 贴图 info 不在贴图文件夹时，从贴图库下载；下载失败则贴图缺失，不中断加载
        /// </summary>
        public void New_DownLoadNotFile_ForTieTu(string info)
        {
            if (string.IsNullOrEmpty(info) || TieTuFolder == null || TieTuStore == null) return;
            string file = Path.Combine(TieTuFolder, info);
            // An existing file is never fetched again, even when the store copy has changed.
            if (File.Exists(file)) return;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                // The base needs a trailing slash because Uri resolution replaces the last segment
                // of a base that lacks one: a store ending in /store would resolve wood.png beside
                // store instead of inside it.
                Uri store = new Uri(TieTuStore.EndsWith("/") ? TieTuStore : TieTuStore + "/");
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(new Uri(store, info), file);
                }
            }
            catch (Exception)
            {
                // A failed download can leave a partial file; deleting it keeps the File.Exists
                // check above from treating it as present next time.
                if (File.Exists(file)) File.Delete(file);
            }
        }
    }

    /// <summary>
    /// 各状态的画刷与画笔
    /// </summary>
    public class DrawColor
    {
        // Shared by every draw, which does not dispose them.
        private readonly SolidBrush fill = new SolidBrush(Color.FromArgb(235, 225, 205)), selectedFill = new SolidBrush(Color.FromArgb(190, 215, 250));
        private readonly Pen border = new Pen(Color.Black), selectedBorder = new Pen(Color.Blue), addingBorder = new Pen(Color.DarkOrange);

        public SolidBrush Get_Platform_Fill_Color(bool selected)
        {
            return selected ? selectedFill : fill;
        }

        public Pen Get_Platform_Border_Color(bool selected, bool adding)
        {
            // The adding state takes priority over selection.
            return adding ? addingBorder : selected ? selectedBorder : border;
        }
    }

    /// <summary>
    /// 点击对象的明细信息，元素栏显示
    /// </summary>
    public class ClickMessage
    {
        /// <summary>
        /// These are public properties rather than fields because PropertyGrid lists an object's
        /// properties.
        /// </summary>
        public string optype { get; set; }
        public bool N_IsLock { get; set; }
        public string Y_N_Name { get; set; }
        public string Y_N_Pid3D { get; set; }
        public float Y_N_Kuan { get; set; }
        public float Y_N_Sheng { get; set; }
        public float Y_N_Gao { get; set; }
        public float Y_N_X { get; set; }
        public float Y_N_Y { get; set; }
        public float Y_N_Z { get; set; }
        public float Y_N_XAng { get; set; }
        public float Y_N_YAng { get; set; }
        public float Y_N_ZAng { get; set; }
        public float Y_Length { get; set; }
        public float Y_Width { get; set; }
        public float Y_Heigth { get; set; }
        public float Y_Elev { get; set; }
        public int HasZsline { get; set; }
        public float ZsLine_depth { get; set; }
        public float ZsLine_height { get; set; }
        public string ZsLine_Sect { get; set; }
        public string Y_OptName { get; set; }
    }
}
