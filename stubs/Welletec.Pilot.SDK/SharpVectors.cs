/*
 * Stand-in for SharpVectors, which no registry here serves. No renderer is rebuilt: Read loads the
 * stream as XML, throws where it is not SVG, and gives an empty drawing.
 */
using System.IO;
using System.Windows.Media;
using System.Xml.Linq;
using SharpVectors.Renderers.Wpf;

namespace SharpVectors.Renderers.Wpf
{
    public class WpfDrawingSettings
    {
        public bool IncludeRuntime { get; set; }
        public bool TextAsGeometry { get; set; }
        public bool EnsureViewboxPosition { get; set; }
    }
}

namespace SharpVectors.Converters
{
    public class FileSvgReader
    {
        public FileSvgReader(WpfDrawingSettings settings, bool isEmbedded)
        {
        }

        public DrawingGroup Read(Stream stream)
        {
            var root = XDocument.Load(stream).Root;
            if (root.Name.LocalName != "svg")
                throw new InvalidDataException("Not an SVG document: " + root.Name);
            return new DrawingGroup();
        }
    }
}
