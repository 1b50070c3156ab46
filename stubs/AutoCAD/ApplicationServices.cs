// Stand-in for AutoCAD's Autodesk.AutoCAD.ApplicationServices and EditorInput: one open drawing,
// whose command line and alert dialogs are standard output.
using System;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static void ShowAlertDialog(string message)
        {
            Console.WriteLine(message);
        }
    }

    public class DocumentCollection
    {
        // AutoCAD starts with one drawing open.
        public Document MdiActiveDocument { get; set; } = new Document();
    }

    public class Document
    {
        public Editor Editor { get; } = new Editor();
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        public void WriteMessage(string message)
        {
            Console.Write(message);
        }
    }
}

// The plug-in imports these two namespaces and uses nothing from them.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Database
    {
    }
}

namespace Autodesk.AutoCAD.Colors
{
    public class Color
    {
    }
}
