using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LorraVia.Example
{
    /// <summary>
    /// Plays the calling program: loads a settings file (or starts a new one), shows its CANopen
    /// settings in a grid with a button for the Bridge Wiring dialog, and saves the grid back into
    /// the file when the window closes.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: LorraVia.Example.exe SETTINGS.xml");
                return 1;
            }
            string path = args[0];
            device_settings settings = File.Exists(path) ? device_settings.Load(path) : new device_settings();

            CANOpenPropertyObjects objects = new CANOpenPropertyObjects();
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = objects;
            objects.LoadFromCANopenData(settings.canopen, grid);

            Button bridge = new Button();
            bridge.Text = "Bridge Wiring...";
            bridge.Dock = DockStyle.Bottom;
            bridge.Click += delegate
            {
                using (BridgeForm dialog = new BridgeForm())
                {
                    dialog.ShowDialog();
                }
            };

            Form window = new Form();
            window.Text = string.Format("CANopen settings - {0}", Path.GetFileName(path));
            window.ClientSize = new Size(520, 640);
            window.Controls.Add(grid);
            window.Controls.Add(bridge);
            window.FormClosed += delegate
            {
                objects.SaveToCANopenData(settings.canopen);
                settings.Save(path);
            };

            Application.Run(window);
            return 0;
        }
    }
}
