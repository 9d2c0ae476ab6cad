/*
 * Sets up a 1000×700 panel with a scene and adds two shapes: a five-vertex polygon whose third
 * vertex is an arc, and a circle given by its center and a rim point. Both are drawn into the
 * scene's buffer and saved as children of one "platforms" XML root. Each child is then loaded into
 * a fresh Platform, which reports its point count and whether its center and (20, 20) hit it.
 * Finally the panel's background image is written as a PNG.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ScenseBase;
using SolbeNex;

// An editor's part: a polygon platform with an arc vertex and a circle platform drawn on a canvas,
// saved to one XML file, loaded back and hit-tested. Usage: example.exe OUTPUT_FOLDER
class Program
{
    static void Main(string[] args)
    {
        // With no argument the files go to the working directory.
        string output = args.Length > 0 ? args[0] : ".";
        Directory.CreateDirectory(output);
        var canvas = new Panel { Width = 1000, Height = 700 };
        var scene = new Scene(canvas);
        // A new bitmap starts fully transparent, so the buffer is cleared to white before anything
        // is drawn.
        scene.getGraphics().Clear(System.Drawing.Color.White);

        var polygon = new Platform(scene, "polygon");
        foreach (var pt in new[] { new PointH(100, 100), new PointH(500, 100), new PointH(600, 300), new PointH(500, 500), new PointH(100, 500) })
            polygon.AddPoint(pt);
        // The arc vertex (600, 300) bends the edge from (500, 100) to (500, 500) onto the circle
        // through all three points, with center (350, 300) and radius 250.
        polygon.Points[2].N_Type = PointHType.arc;
        polygon.N_ReCal_Points();

        var circle = new Platform(scene, "circle") { Y_Type = 1 };
        circle.AddPoint(new PointH(800, 300));
        circle.AddPoint(new PointH(950, 300));

        var doc = new XmlDocument();
        var root = doc.AppendChild(doc.CreateElement("platforms"));
        foreach (var platform in new[] { polygon, circle })
        {
            platform.draw();
            root.AppendChild(platform.savetoxml(doc));
        }
        string xml = Path.Combine(output, "platforms.xml");
        doc.Save(xml);

        var loaded = new XmlDocument();
        loaded.Load(xml);
        foreach (XmlNode node in loaded.DocumentElement.ChildNodes)
        {
            var platform = new Platform(scene, "loaded");
            platform.loadfromxml(node);
            var center = platform.Center;
            Console.WriteLine("{0}: {1} points, hit at its center ({2}, {3}): {4}, hit at (20, 20): {5}",
                node.Attributes["name"].Value, platform.Points.Count, center.X, center.Y,
                platform.isHit(center).m_hitstate, platform.isHit(new PointH(20, 20)).m_hitstate);
        }

        string png = Path.Combine(output, "platforms.png");
        canvas.BackgroundImage.Save(png, ImageFormat.Png);
        Console.WriteLine("Wrote " + xml + " and " + png);
    }
}
