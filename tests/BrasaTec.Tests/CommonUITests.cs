/*
 * Tests the BrasaTec.CommonUI controls by placing each on a shown Form and raising events on its
 * inner WinForms control through reflection, as a user's action would. Raise finds the protected
 * On method on the first child control; Subscribe records every forwarded DNEventArgs in the
 * shared static Received list, which the tests that use it clear first. Drop wires an
 * EventDragDrop handler and runs a reader inside it, since the read methods take the event's
 * arguments. Descriptor builds FILEGROUPDESCRIPTOR bytes for the virtual-file drop tests. Further
 * tests cover the value wrappers, the file group reader and the installed printers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BrasaTec.Common;
using BrasaTec.Common.Imaging;
using BrasaTec.CommonUI;
using BrasaTec.CommonUI.Controls;
using BrasaTec.CommonUI.Printers;
using Xunit;

namespace BrasaTec.Tests
{
    public class CommonUITests
    {
        /// <summary>Raises an event of the control inside a BrasaTec control, as a user's action would.</summary>
        static void Raise(Control control, string onMethod, EventArgs args)
        {
            // The BrasaTec control is expected to wrap one WinForms control as its first child,
            // and the event is raised on that child.
            var inner = control.Controls[0];
            // The overload is chosen by the exact runtime type of args, so a KeyEventArgs finds
            // OnKeyDown and EventArgs finds OnClick.
            inner.GetType().GetMethod(onMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null)
                .Invoke(inner, new object[] { args });
        }

        /// <summary>
        /// Static and shared by every test that subscribes; xUnit runs the tests of one class one
        /// after another, so clearing it at the start of a test is enough.
        /// </summary>
        static readonly List<DNEventArgs> Received = new List<DNEventArgs>();

        static void Subscribe(Control control, string eventName)
        {
            control.GetType().GetEvent(eventName).AddEventHandler(control, new DNEventHandler((s, e) => Received.Add(e)));
        }

        static Control OnForm(Type type)
        {
            // Showing the form gives the control a window handle; each test disposes that form
            // through FindForm when it ends.
            var control = (Control)Activator.CreateInstance(type);
            var form = new Form();
            form.Controls.Add(control);
            form.Show();
            return control;
        }

        /// <summary>Drops the data on the control and reads it back inside the host's DragDrop handler.</summary>
        static dynamic Drop(Control control, IDataObject data, Func<dynamic, DNEventArgs, object> read)
        {
            object result = null;
            ((dynamic)control).EnableEventHandlerDragDrop();
            // The handler runs the reader while the drop event is being handled and keeps what it
            // returned for the caller.
            control.GetType().GetEvent("EventDragDrop").AddEventHandler(control,
                new DNEventHandler((s, e) => result = read(control, e)));
            // No key state and zero coordinates, with Copy both allowed and chosen.
            Raise(control, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            return result;
        }

        static MemoryStream Descriptor(bool wide, params string[] names)
        {
            // Each FILEDESCRIPTOR entry has 72 bytes of fields before a 260-character name, so 332
            // bytes in ANSI and 592 in Unicode, and the array starts with a 4-byte count.
            var size = 72 + 260 * (wide ? 2 : 1);
            var bytes = new byte[4 + names.Length * size];
            BitConverter.GetBytes(names.Length).CopyTo(bytes, 0);
            for (var i = 0; i < names.Length; i++)
                (wide ? Encoding.Unicode : Encoding.ASCII).GetBytes(names[i]).CopyTo(bytes, 4 + i * size + 72);
            return new MemoryStream(bytes);
        }

        /// <summary>
        /// The control types that the two theories below run for.
        /// </summary>
        public static IEnumerable<object[]> ControlTypes =>
            new[] { typeof(DNGLabel), typeof(DNGGroupBox), typeof(DNGPictureBox) }.Select(t => new object[] { t });

        [Theory]
        [MemberData(nameof(ControlTypes))]
        public void ControlForwardsEventsOnlyWhileEnabled(Type type)
        {
            var control = OnForm(type);
            dynamic host = control;
            Received.Clear();
            Subscribe(control, "EventClick");
            Subscribe(control, "EventKeyDown");
            // Before SetEventHandlers nothing is forwarded, even with subscribers attached.
            Raise(control, "OnClick", EventArgs.Empty);
            Assert.Empty(Received);

            // SetEventHandlers runs twice, yet one click and one key press give exactly 2 records,
            // so a second call does not forward events twice.
            host.SetEventHandlers();
            host.SetEventHandlers();
            Raise(control, "OnClick", EventArgs.Empty);
            Raise(control, "OnKeyDown", new KeyEventArgs(Keys.C | Keys.Control));
            Assert.Equal(2, Received.Count);
            // KeyData keeps the Ctrl modifier while KeyCode drops it, and Control reports that
            // Ctrl was held.
            Assert.Equal(DNEnumKeys.C | DNEnumKeys.Control, Received[1].KeyData);
            Assert.Equal(DNEnumKeys.C, Received[1].KeyCode);
            Assert.True(Received[1].Control);

            // After ClearEventHandlers the click is not forwarded, so the count stays 2.
            host.ClearEventHandlers();
            Raise(control, "OnClick", EventArgs.Empty);
            Assert.Equal(2, Received.Count);

            // The count reaches 3, not 4, after subscribing again, so ClearEventHandlers also
            // dropped the subscriber added before it.
            Subscribe(control, "EventClick");
            host.SetEventHandlers();
            Raise(control, "OnClick", EventArgs.Empty);
            Assert.Equal(3, Received.Count);
            control.FindForm().Dispose();
        }

        [Theory]
        [MemberData(nameof(ControlTypes))]
        public void DragDropReadersReturnTextFilesAndFileGroup(Type type)
        {
            var control = OnForm(type);
            var data = new DataObject();
            data.SetText("dropped text");
            data.SetFileDropList(new StringCollection { "/tmp/a.txt", "/tmp/b.txt" });
            data.SetData("UniformResourceLocatorW", new MemoryStream(Encoding.Unicode.GetBytes("http://localhost/\0junk")));
            data.SetData("FileGroupDescriptorW", Descriptor(true, "first.txt", "second.bin"));
            data.SetData("FileContents", new[] { new MemoryStream(new byte[] { 1 }), new MemoryStream(new byte[] { 2, 3 }) });

            // All readers run inside one drop and their results come back in order for the asserts
            // below.
            var read = (object[])Drop(control, data, (c, e) => new object[]
            {
                c.GetDataText(e, true), c.GetFileDropList(e), c.GetDataUniformResourceLocator(e, false, false),
                c.LoadFileGroupData(e), c.GetFileGroupDataCount, c.GetFileGroupDataFileName(1), c.GetFileGroupDataBinary(1),
                c.GetDataImageBmpBinary(e, false),
                c.SetDragDropEffects(e, DataFormats.FileDrop, DNEnumDragDropEffects.Move), c.SetDragDropEffects(e, DataFormats.Bitmap, DNEnumDragDropEffects.Copy)
            });

            Assert.Equal("dropped text", read[0]);
            // The file drop list comes back as one string joined by CRLF.
            Assert.Equal("/tmp/a.txt\r\n/tmp/b.txt", read[1]);
            // The URL is cut at its first NUL, dropping the junk after it.
            Assert.Equal("http://localhost/", read[2]);
            Assert.Equal(true, read[3]);
            Assert.Equal(2, read[4]);
            Assert.Equal("second.bin", read[5]);
            Assert.Equal(new byte[] { 2, 3 }, read[6]);
            // No bitmap was put on the data, so the BMP reader gives null.
            Assert.Null(read[7]);
            // SetDragDropEffects returns whether the format is present: FileDrop is, Bitmap is
            // not.
            Assert.Equal(new object[] { true, false }, read.Skip(8));
            control.FindForm().Dispose();
        }

        [Fact]
        public void ControlMembersSetAndReadBack()
        {
            var label = (DNGLabel)OnForm(typeof(DNGLabel));
            label.ControlSetText("label text");
            label.ControlSetTextAlign(DNEnumContentAlignment.BottomRight);
            Assert.Equal("label text", label.ControlGetText());
            Assert.Equal(DNEnumContentAlignment.BottomRight, label.ControlGetTextAlign());

            var group = (DNGGroupBox)OnForm(typeof(DNGGroupBox));
            var color = new DNColor();
            color.FromKnownColor(DNEnumKnownColor.MenuHighlight);
            group.ControlSetBackColor(color);
            // The back colour keeps its known-colour name through the control.
            Assert.Equal("MenuHighlight", group.ControlGetBackColor().GetColorName());

            var picture = (DNGPictureBox)OnForm(typeof(DNGPictureBox));
            var image = new CommonUI.Controls.DNImage();
            using (var bitmap = new Bitmap(3, 2))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                image.LoadImageBinary(stream.ToArray());
            }
            picture.ControlSetImage(image);
            // The image read back from the picture box as BMP bytes still measures 3 by 2.
            Assert.Equal("3,2", new Common.Imaging.DNImage().PictureSize(picture.ControlGetImage().GetImageBmpBinary()));
            foreach (var form in new Control[] { label, group, picture })
                form.FindForm().Dispose();
        }

        [Fact]
        public void FileGroupReadsAnsiDescriptorAndGivesEmptyArraysForAbsentFormats()
        {
            var data = new DataObject();
            data.SetData("FileGroupDescriptor", Descriptor(false, "ansi.txt"));
            data.SetData("FileContents", new MemoryStream(new byte[] { 9 }));
            // The reader is built on the data object directly, with no drop involved.
            var group = new FileGroupDataObject(data);

            // Asking for the Unicode descriptor when only the ANSI one is present gives an empty
            // array, not null.
            Assert.Empty((string[])group.GetData("FileGroupDescriptorW"));
            Assert.Equal(new[] { "ansi.txt" }, (string[])group.GetData("FileGroupDescriptor"));
            Assert.Equal(new byte[] { 9 }, ((MemoryStream[])group.GetData("FileContents")).Single().ToArray());
            // With no FileContents at all, the result is an empty array rather than null.
            Assert.Empty((MemoryStream[])new FileGroupDataObject(new DataObject()).GetData("FileContents"));
        }

        /// <summary>
        /// Each row takes another decoding path: the first has no byte order mark yet reads as
        /// UTF-16, a mark picks its own encoding, bytes that are not valid UTF-8 fall back to ANSI,
        /// and all-NUL bytes give null; trailing NULs never reach the text.
        /// </summary>
        [Theory]
        [InlineData(new byte[] { 0x68, 0, 0x69, 0, 0, 0 }, "hi")]                 // UTF-16 without a mark
        [InlineData(new byte[] { 0xFF, 0xFE, 0xE9, 0, 0x65, 0 }, "\u00e9e")]       // UTF-16 with its mark
        [InlineData(new byte[] { 0xEF, 0xBB, 0xBF, 0xC3, 0xA9, 0x21 }, "\u00e9!")] // UTF-8 with its mark
        [InlineData(new byte[] { 0x63, 0x61, 0x66, 0xE9, 0 }, "caf\u00e9")]       // ANSI, not valid UTF-8
        [InlineData(new byte[] { 0, 0, 0 }, null)]                                  // nothing decodes
        public void DragBytesDecodeByTheirEncoding(byte[] bytes, string expected)
        {
            var label = (DNGLabel)OnForm(typeof(DNGLabel));
            var data = new DataObject();
            data.SetData("Custom", new MemoryStream(bytes));
            Assert.Equal(expected, (string)Drop(label, data, (c, e) => c.GetDataUsingMemoryStreamBinaryString(e, false, "Custom", true)));
            label.FindForm().Dispose();
        }

        [Fact]
        public void WebBrowserSitsOnAForm()
        {
            var browser = (DNGWebBrowser)OnForm(typeof(DNGWebBrowser));
            // Setting and then clearing the handlers must leave the browser on its form and
            // visible.
            browser.SetEventHandlers();
            browser.ClearEventHandlers();
            Assert.True(browser.Visible);
            browser.FindForm().Dispose();
        }

        [Fact]
        public void ValueWrappersConvertBothWays()
        {
            var color = new DNGenColor();
            color.FromKnownColor(DNEnumKnownColor.Highlight);
            Assert.Equal("Highlight", color.GetColorName());

            var font = new DNGenFont();
            // The size is given in pixels, and GetFontEMSize must return the same 16.
            font.SetupFontPixel(FontFamily.GenericSansSerif.Name, 16, DNEnumFontStyle.Bold | DNEnumFontStyle.Italic);
            Assert.True(font.IsBold() && font.IsItalic() && !font.IsUnderline());
            Assert.Equal(16, font.GetFontEMSize());

            // Margins the host creates hold their sides.
            Assert.Equal(25, new DNMargins { Left = 25 }.Left);

            var image = new DNGenImage();
            image.LoadImageBinary(new Common.Imaging.DNImage().ConvertPictureFormat(CommonTests.TransparentPng(4, 3), DNEnumImageFormat.PNG));
            // An image loaded from PNG bytes still comes out as BMP from GetImageBmpBinary.
            Assert.Equal(DNEnumImageFormat.BMP, new Common.Imaging.DNImage().PictureType(image.GetImageBmpBinary()));
        }

        [Fact]
        public void PrintersListThePdfPrinterWithItsPaperSizes()
        {
            var printers = new DNPrinters();
            // A printer named PDF must be installed on the test machine; the names come separated
            // by CRLF.
            Assert.Contains("PDF", printers.GetInstalledPrinterNames().Split(new[] { "\r\n" }, StringSplitOptions.None));
            var pdf = printers.PrinterSettingsList.Single(p => p.PrinterName == "PDF");
            Assert.True(pdf.IsValid);
            // Sizes are in hundredths of an inch, so 826 by 1169 is about A4's 210 by 297 mm.
            Assert.Contains(pdf.PaperSizes, size => size.PaperName == "A4" && size.Width == 826 && size.Height == 1169);
            Assert.Contains(pdf.PaperSizes, size => size.Kind == DNEnumPaperKind.Standard11x17);
            Assert.True(pdf.DefaultPageSettings.PaperSize.Width > 0);
        }
    }
}
