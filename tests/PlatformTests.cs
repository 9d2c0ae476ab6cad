/*
 * Tests Platform on a 1300×900 panel scene. The tests cover building polygons and circles, vertex
 * edits, XML round trips, texture download on load, cloning, hit tests, drawing, transforms, the
 * element bar and neighbour lookup. Small builders make a polygon from x,y pairs, a circle from a
 * center and a rim point, and the reference shape ArcPolygon. Reload saves to XML, optionally
 * edits the node, and loads it into a fresh Platform. Drawing is checked by pixel colours in a
 * separate bitmap painted through DrawHouseImage. Ids come from a counter shared by every object,
 * so the tests compare ids only with each other.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ScenseBase;
using SolbeNex;
using Xunit;

public class PlatformTests
{
    /// <summary>
    /// The same colours DrawColor uses for unselected and selected fills.
    /// </summary>
    static readonly Color Fill = Color.FromArgb(235, 225, 205), SelectedFill = Color.FromArgb(190, 215, 250);
    /// <summary>
    /// Large enough to hold every test coordinate, up to the arc's x of 1200.
    /// </summary>
    readonly Panel canvas = new Panel { Width = 1300, Height = 900 };
    readonly Scene scene;

    public PlatformTests()
    {
        scene = new Scene(canvas);
    }

    Platform Polygon(params float[] xy)
    {
        var p = new Platform(scene, "p");
        for (int i = 0; i < xy.Length; i += 2) p.AddPoint(new PointH(xy[i], xy[i + 1]));
        return p;
    }

    // (1200, 500) bends the right side into an arc from (1000, 200) to (1000, 800), center (875, 500).
    Platform ArcPolygon()
    {
        var p = Polygon(200, 200, 1000, 200, 1200, 500, 1000, 800, 200, 800);
        p.Points[2].N_Type = PointHType.arc;
        return p;
    }

    Platform Circle(float x, float y, float rimX)
    {
        // With Y_Type 1 the first point is the center and the second a rim point, as
        // CircleSpansCenterToRim shows.
        var p = new Platform(scene, "c") { Y_Type = 1 };
        p.AddPoint(new PointH(x, y));
        p.AddPoint(new PointH(rimX, y));
        return p;
    }

    static Platform Reload(Platform p, Scene sc, Action<XmlElement> edit = null)
    {
        var doc = new XmlDocument();
        var node = (XmlElement)p.savetoxml(doc);
        // The hook runs between save and load, so a test can change the stored attributes.
        edit?.Invoke(node);
        var loaded = new Platform(sc, "loaded");
        Assert.True(loaded.loadfromxml(node));
        return loaded;
    }

    static Bitmap Paint(Platform p)
    {
        var bmp = new Bitmap(1300, 900);
        using (var g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.White);
            p.DrawHouseImage(g);
        }
        return bmp;
    }

    static void AssertPoints(IEnumerable<PointH> expected, IEnumerable<PointH> actual)
    {
        // Z is left out of the comparison.
        Assert.Equal(expected.Select(p => Tuple.Create(p.X, p.Y, p.N_Type)), actual.Select(p => Tuple.Create(p.X, p.Y, p.N_Type)));
    }

    [Fact]
    public void PolygonSkipsDuplicatesAndCentersOnItsBoundingBox()
    {
        // The repeated (400, 0) is not added; the 0..400 by 0..200 box gives center (200, 100).
        var p = Polygon(0, 0, 400, 0, 400, 0, 0, 200);
        Assert.Equal(3, p.Points.Count);
        Assert.Equal(new PointH(200, 100), p.Center);
        Assert.Equal(new RectangleF(0, 0, 400, 200), p.getRect());
    }

    [Fact]
    public void CircleSpansCenterToRim()
    {
        // The radius is 1300 − 1000 = 300, so the box runs from 700 to 1300 across and from 200 to
        // 800 down.
        var c = Circle(1000, 500, 1300);
        Assert.Equal(new RectangleF(700, 200, 600, 600), c.BodyRect);
        Assert.Equal(new PointH(1000, 500), c.Center);
    }

    [Fact]
    public void VertexEditsKeepTheOutlineAndArcFlags()
    {
        var p = ArcPolygon();
        Assert.False(p.UpPoint(new PointH(1, 1), new PointH(0, 0), 0));     // stale index
        Assert.False(p.UpPoint(new PointH(200, 200), new PointH(0, 0)));   // no index
        // Moving the arc vertex onto the line between its neighbours leaves no circle: it becomes a line vertex.
        Assert.True(p.UpPoint(new PointH(1200, 500), new PointH(1000, 500), 2));
        AssertPoints(new[] { new PointH(200, 200), new PointH(1000, 200), new PointH(1000, 500), new PointH(1000, 800), new PointH(200, 800) }, p.Points);

        // Inserting (600, 100) at index 1 lifts the top of the box from 200 to 100.
        p.N_AddPT(new PointH(600, 100), 1);
        Assert.Equal(new PointH(600, 100), p.Points[1]);
        Assert.Equal(new RectangleF(200, 100, 800, 700), p.getRect());
        // Removing index 1 and then index 2 takes out (600, 100) and (1000, 500). Index 9 is out
        // of range and changes nothing, leaving a 200..1000 by 200..800 box with center (600,
        // 500).
        p.N_RemovePT(1);
        p.N_RemovePT(2);
        p.N_RemovePT(9);
        Assert.Equal(4, p.Points.Count);
        Assert.Equal(new PointH(600, 500), p.Center);
    }

    [Fact]
    public void PolygonSaveLoadKeepsShapeAndData()
    {
        var p = ArcPolygon();
        p.elev = 300; p.thickness = 150; p.Y_havefoot = 1; p.Y_sect = "S1";
        p.ZsLine_height = 120; p.ZsLine_depth = 12; p.Zsline_data3D = "<m a=\"1\" />"; p.Y_data3D = "mesh";
        p.N_OtherInfos["base_object_class"] = new Dictionary<string, string> { { "Info", "" }, { "color", "red" } };
        p.N_OtherInfos["base_object_class_zsline"] = new Dictionary<string, string> { { "model", "a b" } };

        var q = Reload(p, scene);
        AssertPoints(p.Points, q.Points);
        Assert.Equal(new[] { 300f, 150f, 120f, 12f }, new[] { q.elev, q.thickness, q.ZsLine_height, q.ZsLine_depth });
        Assert.Equal(new object[] { 0, 1, "S1", "<m a=\"1\" />", "mesh" }, new object[] { q.Y_Type, q.Y_havefoot, q.Y_sect, q.Zsline_data3D, q.Y_data3D });
        Assert.Equal(p.N_OtherInfos, q.N_OtherInfos);
        // The loaded object takes the saved id, and the counter has moved past it, so a new
        // Platform gets a different id.
        Assert.Equal(p.getObjectID(), q.getObjectID());
        Assert.NotEqual(p.getObjectID(), new Platform(scene, "next").getObjectID());

        Assert.True(Reload(p, scene, e => e.SetAttribute("lock", "True")).GetIsLock());
        // A two-point polygon is not saved.
        Assert.Null(Polygon(0, 0, 10, 0).savetoxml(new XmlDocument()));
    }

    [Fact]
    public void CircleSaveLoadKeepsCenterAndRadius()
    {
        var c = Circle(1000, 500, 1300);
        c.elev = 50;
        var q = Reload(c, scene);
        Assert.Equal(1, q.Y_Type);
        Assert.Equal(50, q.elev);
        Assert.Equal(c.BodyRect, q.BodyRect);
    }

    [Fact]
    public void LoadDownloadsMissingTexturesFromTheStore()
    {
        string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        string store = Path.Combine(root, "store"), folder = Path.Combine(root, "textures");
        Directory.CreateDirectory(store);
        File.WriteAllText(Path.Combine(store, "wood.png"), "new");
        scene.TieTuFolder = folder;
        // A file URI makes the store a local folder, so the download path runs without a network.
        scene.TieTuStore = new Uri(store).AbsoluteUri;
        try
        {
            var p = ArcPolygon();
            p.N_OtherInfos["base_object_class"] = new Dictionary<string, string> { { "Info", "wood.png" } };
            p.N_OtherInfos["base_object_class_zsline"] = new Dictionary<string, string> { { "Info", "missing.png" } };
            Reload(p, scene);
            Assert.Equal("new", File.ReadAllText(Path.Combine(folder, "wood.png")));
            // missing.png is not in the store, and the failed download leaves no file behind.
            Assert.False(File.Exists(Path.Combine(folder, "missing.png")));

            File.WriteAllText(Path.Combine(store, "wood.png"), "changed");
            Reload(p, scene);
            // The local copy exists, so the second load keeps the old content.
            Assert.Equal("new", File.ReadAllText(Path.Combine(folder, "wood.png")));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public void CloneIsIndependentOfItsSource()
    {
        var p = ArcPolygon();
        var copy = (Platform)p.clone();
        AssertPoints(p.Points, copy.Points);
        // Moving and extending the copy must not affect the source, whose center stays at (700,
        // 500), the middle of its 200..1200 by 200..800 box.
        copy.Move(new PointH(0, 0));
        copy.N_AddPT(new PointH(0, 0), 0);
        Assert.Equal(new PointH(700, 500), p.Center);
        Assert.Equal(5, p.Points.Count);
        Assert.Equal(new PointH(200, 200), p.Points[0]);
        p.Move(new PointH(800, 500));
        // Move(p) shifts the shape so its center lands on p: moving (700, 500) to (800, 500) is
        // +100 in X.
        Assert.Equal(new PointH(300, 200), p.Points[0]);
    }

    [Fact]
    public void HitTestFindsEndpointsArcBodyAndBox()
    {
        var p = ArcPolygon();
        var end = p.isHit(new PointH(260, 250));
        Assert.Equal(HIT_STATE.hits_endpoint, end.m_hitstate);
        Assert.Same(p.Points[0], end.m_hitpoint);
        Assert.Equal(HIT_STATE.hits_object, p.isHit(new PointH(600, 500)).m_hitstate);
        // (1140, 350) is about 305 from the arc center (875, 500), which is inside the radius of
        // 325.
        Assert.Equal(HIT_STATE.hits_object, p.isHit(new PointH(1140, 350)).m_hitstate);   // inside the arc, outside the chord
        // (1180, 300) lies about 365 from (875, 500), beyond the radius, and also beyond the
        // straight edge at x 1000.
        Assert.Equal(HIT_STATE.hits_none, p.isHit(new PointH(1180, 300)).m_hitstate);
        Assert.Null(p.isHit(new PointH(1180, 300)).m_hitobject);

        var c = Circle(300, 300, 400);
        Assert.Same(c, c.isHit(new PointH(350, 350)).m_hitobject);
        // The circle has radius 100, and (380, 380) is about 113 from its center.
        Assert.Equal(HIT_STATE.hits_none, c.isHit(new PointH(380, 380)).m_hitstate);

        Assert.True(p.onhitrect(new RectangleF(100, 100, 1200, 800)));
        // A box ending at x 1100 misses the arc that bulges to 1200, so the shape must lie wholly
        // inside the box to count.
        Assert.False(p.onhitrect(new RectangleF(100, 100, 1000, 800)));
    }

    [Fact]
    public void DrawFillsTheOutlineOnAnyGraphics()
    {
        var p = ArcPolygon();
        p.DrawWin();
        var bmp = Paint(p);
        Assert.Equal(Fill.ToArgb(), bmp.GetPixel(600, 500).ToArgb());
        Assert.Equal(Fill.ToArgb(), bmp.GetPixel(1140, 350).ToArgb());
        Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(1180, 300).ToArgb());
        Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(100, 100).ToArgb());

        // draw paints into the scene's buffer, which is the canvas background image.
        p.draw();
        Assert.Equal(Fill.ToArgb(), ((Bitmap)canvas.BackgroundImage).GetPixel(600, 500).ToArgb());

        p.setSelected(true);
        bmp = Paint(p);
        Assert.Equal(SelectedFill.ToArgb(), bmp.GetPixel(600, 500).ToArgb());
        bool label = false;   // drawn in the border colour at 250 left of and 100 above the center
        for (int x = 450; x < 500; x++)
            for (int y = 400; y < 420; y++)
                label |= bmp.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb();
        Assert.True(label);

        var c = Paint(Circle(300, 300, 400));
        Assert.Equal(Fill.ToArgb(), c.GetPixel(300, 300).ToArgb());
        Assert.Equal(Color.White.ToArgb(), c.GetPixel(380, 380).ToArgb());
    }

    [Fact]
    public void DrawingWhileAddingShowsTheLiveDimension()
    {
        var p = Polygon(0, 0, 1000, 0, 1000, 600);
        p.Y_isAdd = true;
        // The dimension covers the edge from the previous vertex (1000, 600) to the point set
        // last, (0, 600).
        p.SetLastPoint(new PointH(0, 600));
        Paint(p);
        Assert.True(p.Y_textlineOne.Visible);
        Assert.True(p.Y_textlineOne.isDimSelected());
        Assert.Equal(new PointH(1000, 600), p.Y_textlineOne.startPt);
        Assert.Equal(new PointH(0, 600), p.Y_textlineOne.endPt);
        Assert.Equal(new PointH(700, 800), p.Y_textlineOne.positionPt);

        var c = Circle(300, 300, 400);
        c.Y_isAdd = true;
        // Setting the rim to (300, 350) shrinks the radius to 50, which leaves (300, 370) outside
        // the circle.
        c.SetLastPoint(new PointH(300, 350));
        Assert.Equal(Color.White.ToArgb(), Paint(c).GetPixel(300, 370).ToArgb());
        Assert.Equal(new RectangleF(250, 250, 100, 100), c.BodyRect);
    }

    [Fact]
    public void MoveRotateAndMirrorTransformTheVertices()
    {
        var p = Polygon(0, 0, 400, 0, 400, 200, 0, 200);
        // Move(1000, 1000) puts the center (200, 100) there, a shift of (800, 900).
        p.Move(new PointH(1000, 1000));
        Assert.Equal(new PointH(800, 900), p.Points[0]);
        // Move(center, p) shifts by p − center, which here brings the shape back to the origin.
        p.Move(new PointH(800, 900), new PointH(0, 0));
        p.New_MoveBody(new PointH(10, 20));
        Assert.Equal(new PointH(10, 20), p.Points[0]);

        // Rotating 90 degrees about (10, 20) takes (410, 20) to (10, 420) and the box to −190..10
        // by 20..420, with center (−90, 220).
        p.rotate(new PointH(10, 20), 90);
        Assert.Equal(new PointH(10, 420), p.Points[1]);
        Assert.Equal(new PointH(-90, 220), p.Center);
        var c = Circle(300, 300, 400);
        c.rotate(new PointH(0, 0), 90);
        Assert.Equal(HIT_STATE.hits_object, c.isHit(new PointH(-300, 300)).m_hitstate);

        // The default mirror reflects X: 2·100 − 10 = 190. The X mirror then reflects Y: 2·100 −
        // 420 = −220.
        p.mirror(new PointH(100, 0));
        Assert.Equal(new PointH(190, 420), p.Points[1]);
        p.mirror(new PointH(0, 100), Mirror_Type.X);
        Assert.Equal(new PointH(190, -220), p.Points[1]);

        var arc = ArcPolygon();
        arc.mirror(new PointH(0, 0));
        Assert.Equal(PointHType.arc, arc.Points[2].N_Type);
        // The arc keeps its type, so the mirrored bulge at (−1140, 350) still hits.
        Assert.Equal(HIT_STATE.hits_object, arc.isHit(new PointH(-1140, 350)).m_hitstate);
    }

    [Fact]
    public void DetailValuesReachTheElementBar()
    {
        var p = Polygon(100, 50, 500, 50, 500, 250);
        p.New_GetDetailValue();
        var msg = scene.New_ClickMessage;
        // Y_N_Kuan gets 400, the box width, and Y_N_X and Y_N_Y get the box's top-left corner
        // (100, 50), where the bar also opens.
        Assert.Equal(new object[] { "Platform", 400f, 200f, 200f, 100f, 50f }, new object[] { msg.optype, msg.Y_N_Kuan, msg.Y_N_Sheng, msg.Y_N_Gao, msg.Y_N_X, msg.Y_N_Y });
        var bar = canvas.Controls.OfType<PropertyGrid>().Single();
        Assert.Same(msg, bar.SelectedObject);
        Assert.Equal(new Point(100, 50), bar.Location);
        // Creating the control builds the grid items, so SelectedGridItem is set and its root can
        // be reached.
        bar.CreateControl();
        GridItem root = bar.SelectedGridItem;
        while (root.Parent != null) root = root.Parent;
        // The root's children are categories, and their children are the property rows, keyed by
        // label.
        var shown = root.GridItems.Cast<GridItem>().SelectMany(g => g.GridItems.Cast<GridItem>()).ToDictionary(g => g.Label, g => g.Value);
        Assert.Equal(400f, shown["Y_N_Kuan"]);
    }

    [Fact]
    public void FindNextAndPreviousWrapsAroundTheOutline()
    {
        var p = Polygon(0, 0, 400, 0, 400, 200, 0, 200);
        var pts = p.Points;
        // Each result is the previous vertex, the vertex itself and the next vertex, wrapping at
        // both ends; a point not in the outline gives nothing.
        Assert.Equal(new[] { pts[3], pts[0], pts[1] }, p.YYF_FindNextAndPreviousPoint(new PointH(0, 0)));
        Assert.Equal(new[] { pts[1], pts[2], pts[3] }, p.YYF_FindNextAndPreviousPoint(new PointH(400, 200)));
        Assert.Equal(new[] { pts[2], pts[3], pts[0] }, p.YYF_FindNextAndPreviousPoint(new PointH(0, 200)));
        Assert.Empty(p.YYF_FindNextAndPreviousPoint(new PointH(1, 1)));
    }
}
