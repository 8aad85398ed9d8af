/*
 * Converts SVG bytes to a WPF DrawingGroup with SharpVectors, and reports success instead of
 * throwing.
 */
using System;
using System.IO;
using System.Windows.Media;
using SharpVectors.Converters;
using SharpVectors.Renderers.Wpf;

namespace Welletec.Pilot.SDK.Controls3.Converters
{
    public class SvgConverterHelper
    {
        /// <summary>
        /// Null or empty input, and any exception while reading, return false with drawing left
        /// null. Text is kept as text rather than turned into geometry. The stream is disposed once
        /// reading ends.
        /// </summary>
        public static bool TryConvert(byte[] bytes, out DrawingGroup drawing)
        {
            drawing = null;
            if (bytes == null || bytes.Length == 0)
            {
                return false;
            }

            using (var stream = new MemoryStream(bytes))
            {
                try
                {
                    var converter = new FileSvgReader(new WpfDrawingSettings()
                    {
                        IncludeRuntime = true,
                        TextAsGeometry = false,
                        EnsureViewboxPosition = false
                    }, false);
                    drawing = converter.Read(stream);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
