/*
 * Helpers shared by the report tests: a logo read from logo.png beside the test binaries, a new
 * temp path ending in .pdf per output, and a written PDF's text, got by running mutool and
 * capturing its output.
 */
using System;
using System.Diagnostics;
using System.IO;
using Model.Entities;

namespace Reports.Tests
{
    static class Pdf
    {
        public static Imagen Logo => new Imagen { Source = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logo.png")) };

        public static string NewFile() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");

        // The PDF's text as mupdf-tools' mutool reads it (poppler's pdftotext leaves out the rotated watermark).
        public static string Text(string fileName, string pages = "")
        {
            // pages goes after the file name as mutool's page list, so "1" gives the first page,
            // "N" the last, and the empty default every page.
            var info = new ProcessStartInfo("mutool", "draw -F txt -o - \"" + fileName + "\" " + pages) { RedirectStandardOutput = true, UseShellExecute = false };
            using (var process = Process.Start(info))
            {
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }
    }
}
