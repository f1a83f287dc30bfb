/*
 * Exposes installed printers and their settings through public wrapper classes around
 * System.Drawing.Printing objects. DNPrinters lists every installed printer name and builds one
 * DNPrinterSettings for each. That class reads and writes a PrinterSettings, hands out paper
 * sizes, sources, resolutions and default page settings as new wrappers on each read, and can dump
 * everything as Name=value lines. Enum values cross between the DN enums and the printing enums
 * through ConvertEnumToEnum, while the numeric properties go through ConvertStringToEnum. Setters
 * on the wrappers write straight into the wrapped printing object.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using BrasaTec.CommonUI.Controls;
using BrasaTec.Common.Extension;
using System.Text;

namespace BrasaTec.CommonUI.Printers
{
    public class DNPageSettings
    {
        /// <summary>
        /// Every property below reads this object on each access, and the wrapper-typed ones build
        /// a fresh wrapper each time, so two reads give distinct wrapper instances.
        /// </summary>
        private PageSettings _obj;

        internal DNPageSettings(PageSettings obj)
        {
            this._obj = obj;
        }

        public DNRectangle Bounds => _obj.Bounds.ToDNRectangle();

        public bool Color => _obj.Color;

        public float HardMarginX => _obj.HardMarginX;

        public float HardMarginY => _obj.HardMarginY;

        public bool Landscape => _obj.Landscape;

        public DNMargins Margins => _obj.Margins.ToDNMargins();

        public DNPaperSize PaperSize => new DNPaperSize(_obj.PaperSize);

        public DNPaperSource PaperSource => new DNPaperSource(_obj.PaperSource);

        public DNRectangleF PrintableArea => _obj.PrintableArea.ToDNRectangleF();

        public DNPrinterResolution PrinterResolution => new DNPrinterResolution(_obj.PrinterResolution);
    }

    public class DNPaperSize
    {
        internal PaperSize obj;

        internal DNPaperSize(PaperSize paperSize)
        {
            this.obj = paperSize;
        }

        public int Height => obj.Height;

        public int Width => obj.Width;

        /// <summary>
        /// RawKind is the plain integer behind Kind.
        /// </summary>
        public int RawKind => obj.RawKind;

        public DNEnumPaperKind Kind => obj.Kind.ConvertEnumToEnum<PaperKind, DNEnumPaperKind>();

        public string PaperName => obj.PaperName;
    }

    public class DNPaperSource
    {
        internal PaperSource obj;

        internal DNPaperSource(PaperSource obj)
        {
            this.obj = obj;
        }

        /// <summary>
        /// Setters write into the wrapped PaperSource, so a change is visible through every wrapper
        /// and settings object holding that same instance.
        /// </summary>
        public string SourceName
        {
            get => this.obj.SourceName;
            set => this.obj.SourceName = value;
        }

        public int RawKind
        {
            get => this.obj.RawKind;
            set => this.obj.RawKind = value;
        }

        public DNEnumPaperSourceKind Kind => obj.Kind.ConvertEnumToEnum<PaperSourceKind, DNEnumPaperSourceKind>();
    }

    public class DNPrinterResolution
    {
        private PrinterResolution obj;

        internal DNPrinterResolution(PrinterResolution obj)
        {
            this.obj = obj;
        }

        public int X
        {
            get => this.obj.X;
            set => this.obj.X = value;
        }

        public int Y
        {
            get => this.obj.Y;
            set => this.obj.Y = value;
        }

        public DNEnumPrinterResolutionKind Kind
        {
            get => this.obj.Kind.ConvertEnumToEnum<PrinterResolutionKind, DNEnumPrinterResolutionKind>();
            set => this.obj.Kind = value.ConvertEnumToEnum<DNEnumPrinterResolutionKind, PrinterResolutionKind>();
        }
    }

    public class DNPrinters
    {
        /// <summary>
        /// Kept in the same order as PrinterSettingsList, so index i in both lists refers to the
        /// same printer.
        /// </summary>
        private readonly List<string> _printerList = new List<string>();

        /// <summary>
        /// Readonly fixes only the reference; callers can still change the entries, and the private
        /// name list is not updated with them.
        /// </summary>
        public readonly List<DNPrinterSettings> PrinterSettingsList = new List<DNPrinterSettings>();

        public DNPrinters()
        {
            // InstalledPrinters is a StringCollection, so the foreach casts each entry to string;
            // with no printers both lists stay empty.
            var printers = PrinterSettings.InstalledPrinters;

            foreach (string printer in printers)
            {
                this._printerList.Add(printer);
                this.PrinterSettingsList.Add(new DNPrinterSettings(printer));
            }
        }

        public string GetInstalledPrinterNames()
        {
            // Names are joined by CRLF with no trailing separator; with no printers the result is
            // an empty string.
            return string.Join("\r\n", this._printerList);
        }
    } // end-class

    public class DNPrinterSettings
    {
        private readonly PrinterSettings settings;

        /// <summary>
        /// Any name is accepted here; IsValid later reports whether it names an existing printer.
        /// </summary>
        public DNPrinterSettings(string printerName)
        {
            this.settings = new PrinterSettings
            {
                PrinterName = printerName
            };
        }

        public bool CanDuplex => this.settings.CanDuplex;

        public bool Collate
        {
            get => this.settings.Collate;
            set => this.settings.Collate = value;
        }

        public int Copies
        {
            get => this.settings.Copies;
            // The cast to short is unchecked by default, so 40000 becomes -25536, which
            // PrinterSettings.Copies rejects as negative with ArgumentException.
            set => this.settings.Copies = (short) value;
        }

        /// <summary>
        /// The getter yields the underlying number of Duplex, e.g. Simplex gives 1. The setter
        /// formats the number as text, e.g. 2 becomes "2", and hands it to ConvertStringToEnum to
        /// get a Duplex.
        /// </summary>
        public int DuplexValue
        {
            get => (int) this.settings.Duplex;
            set => this.settings.Duplex = $"{value}".ConvertStringToEnum<Duplex>();
        }

        /// <summary>
        /// Same setting as DuplexValue, but as the DN enum; both write the one Duplex field, so the
        /// last setter called wins.
        /// </summary>
        public DNEnumDuplex Duplex
        {
            get => this.settings.Duplex.ConvertEnumToEnum<Duplex, DNEnumDuplex>();
            set => this.settings.Duplex = value.ConvertEnumToEnum<DNEnumDuplex, Duplex>();
        }

        public string DuplexName => this.settings.Duplex.ToEnumName();

        public int FromPage
        {
            get => this.settings.FromPage;
            set => this.settings.FromPage = value;
        }

        public bool IsDefaultPrinter => this.settings.IsDefaultPrinter;

        public bool IsPlotter => this.settings.IsPlotter;

        public bool IsValid => this.settings.IsValid;

        public int LandscapeAngle => this.settings.LandscapeAngle;

        public int MaximumCopies => this.settings.MaximumCopies;

        public int MaximumPage
        {
            get => this.settings.MaximumPage;
            set => this.settings.MaximumPage = value;
        }

        public int MinimumPage
        {
            get => this.settings.MinimumPage;
            set => this.settings.MinimumPage = value;
        }

        public string PrintFileName
        {
            get => this.settings.PrintFileName;
            set => this.settings.PrintFileName = value;
        }

        /// <summary>
        /// Works like DuplexValue for PrintRange: AllPages reads as 0, and a number is set by
        /// turning it into text and parsing it with ConvertStringToEnum.
        /// </summary>
        public int PrintRangeValue
        {
            get => (int) this.settings.PrintRange;
            set => this.settings.PrintRange = $"{value}".ConvertStringToEnum<PrintRange>();
        }

        public DNEnumPrintRange PrintRange
        {
            get => this.settings.PrintRange.ConvertEnumToEnum<PrintRange, DNEnumPrintRange>();
            set => this.settings.PrintRange = value.ConvertEnumToEnum<DNEnumPrintRange, PrintRange>();
        }

        public bool PrintToFile
        {
            get => this.settings.PrintToFile;
            set => this.settings.PrintToFile = value;
        }

        /// <summary>
        /// Changing the name retargets this same PrinterSettings, so the capability properties and
        /// the lists below then describe the new printer.
        /// </summary>
        public string PrinterName
        {
            get => this.settings.PrinterName;
            set => this.settings.PrinterName = value;
        }

        public bool SupportsColor => this.settings.SupportsColor;

        public int ToPage
        {
            get => this.settings.ToPage;
            set => this.settings.ToPage = value;
        }

        public List<DNPaperSize> PaperSizes
        {
            get
            {
                // Cast is needed because PaperSizeCollection is non-generic; the list is rebuilt
                // on every read, so keep the result rather than reading the property inside a
                // loop.
                var papers = this.settings.PaperSizes.Cast<PaperSize>().ToList();
                var dnPapers = papers.Select(item => new DNPaperSize(item)).ToList();
                return dnPapers;
            }
        }

        public List<DNPaperSource> PaperSources
        {
            get
            {
                // Same pattern as PaperSizes: a new list of new wrappers on each read, each over a
                // PaperSource from the collection.
                var sources = this.settings.PaperSources.Cast<PaperSource>().ToList();
                var dnSources = sources.Select(item => new DNPaperSource(item)).ToList();
                return dnSources;
            }
        }

        public List<DNPrinterResolution> PrinterResolutions
        {
            get
            {
                // Same pattern again; each DNPrinterResolution setter writes into the
                // PrinterResolution it wraps.
                var prs = this.settings.PrinterResolutions.Cast<PrinterResolution>().ToList();
                var dnPrs = prs.Select(item => new DNPrinterResolution(item)).ToList();
                return dnPrs;
            }
        }

        /// <summary>
        /// A new DNPageSettings on each read, over the PageSettings that PrinterSettings returns.
        /// </summary>
        public DNPageSettings DefaultPageSettings => new DNPageSettings(this.settings.DefaultPageSettings);

        /// <summary>
        /// Writes one Name=value line per setting, each ended by AppendLine with
        /// Environment.NewLine, then indexed blocks for each paper size, paper source and
        /// resolution, then the default page settings. Values come straight from the
        /// PrinterSettings rather than the DN wrappers, so enum lines show the printing enum names.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine("PrinterName="+this.settings.PrinterName);
            sb.AppendLine($"{nameof(this.CanDuplex)}={this.settings.CanDuplex}");
            sb.AppendLine($"{nameof(this.Collate)}={this.settings.Collate}");
            sb.AppendLine($"{nameof(this.Copies)}={this.settings.Copies}");
            // This line shows the Duplex enum's own ToString, while the next line shows the text
            // from ToEnumName for the same value.
            sb.AppendLine($"{nameof(this.Duplex)}={this.settings.Duplex}");
            sb.AppendLine("Duplex-Name="+this.settings.Duplex.ToEnumName());
            sb.AppendLine($"{nameof(this.FromPage)}={this.settings.FromPage}");
            sb.AppendLine($"{nameof(this.IsDefaultPrinter)}={this.settings.IsDefaultPrinter}");
            sb.AppendLine($"{nameof(this.IsPlotter)}={this.settings.IsPlotter}");
            sb.AppendLine($"{nameof(this.IsValid)}={this.settings.IsValid}");
            sb.AppendLine($"{nameof(this.LandscapeAngle)}={this.settings.LandscapeAngle}");
            sb.AppendLine($"{nameof(this.MaximumCopies)}={this.settings.MaximumCopies}");
            sb.AppendLine($"{nameof(this.MaximumPage)}={this.settings.MaximumPage}");
            sb.AppendLine($"{nameof(this.MinimumPage)}={this.settings.MinimumPage}");
            sb.AppendLine("PrintFileName="+this.settings.PrintFileName);
            sb.AppendLine($"{nameof(this.PrintRange)}={this.settings.PrintRange}");
            sb.AppendLine($"{nameof(this.PrintToFile)}={this.settings.PrintToFile}");
            sb.AppendLine($"{nameof(this.SupportsColor)}={this.settings.SupportsColor}");
            sb.AppendLine($"{nameof(this.ToPage)}={this.settings.ToPage}");

            var papers = this.settings.PaperSizes;
            // Indices start at 0, so a printer with two sizes yields PaperSize-0 and PaperSize-1
            // blocks of three lines each.
            for (var i = 0; i < papers.Count; i++)
            {
                var pItem = papers[i];
                sb.AppendLine($"PaperSize-{i}={pItem}");
                sb.AppendLine($"PaperSize-{i}-Kind={pItem.Kind}");
                sb.AppendLine($"PaperSize-{i}-RawKind={pItem.RawKind}");
            }

            var sources = this.settings.PaperSources;
            for (var i = 0; i < sources.Count; i++)
            {
                var pItem = sources[i];
                sb.AppendLine($"PaperSource-{i}={pItem}");
                sb.AppendLine($"PaperSource-{i}-Kind={pItem.Kind}");
                sb.AppendLine($"PaperSource-{i}-RawKind={pItem.RawKind}");
            }

            // Resolutions get only one line each, from the PrinterResolution's own ToString.
            var rs = this.settings.PrinterResolutions;
            for (var i = 0; i < rs.Count; i++)
            {
                var pItem = rs[i];
                sb.AppendLine($"PrinterResolution-{i}={pItem}");
            }

            // pSettings is the printing PageSettings, not DNPageSettings, so the WriteRectangle
            // overloads bind to Rectangle, Margins and RectangleF by static type.
            var pSettings = this.settings.DefaultPageSettings;
            sb.AppendLine("DefaultPageSettings");
            sb.AppendLine($"{nameof(pSettings.Bounds)}={pSettings.Bounds}");
            // Follows the ToString line with a plain field line, e.g. "Bounds
            // X=0,Y=0,Height=1100,Width=850" for a letter page in hundredths of an inch.
            WriteRectangle(sb, nameof(pSettings.Bounds), pSettings.Bounds);
            sb.AppendLine($"{nameof(pSettings.Color)}={pSettings.Color}");
            sb.AppendLine($"{nameof(pSettings.HardMarginX)}={pSettings.HardMarginX}");
            sb.AppendLine($"{nameof(pSettings.HardMarginY)}={pSettings.HardMarginY}");
            sb.AppendLine($"{nameof(pSettings.Landscape)}={pSettings.Landscape}");
            sb.AppendLine($"{nameof(pSettings.Margins)}={pSettings.Margins}");
            WriteRectangle(sb, nameof(pSettings.Margins), pSettings.Margins);
            sb.AppendLine($"{nameof(pSettings.PaperSize)}={pSettings.PaperSize}");
            sb.AppendLine($"{nameof(pSettings.PaperSize)}-Kind={pSettings.PaperSize.Kind}");
            sb.AppendLine($"{nameof(pSettings.PaperSize)}-RawKind={pSettings.PaperSize.RawKind}");
            sb.AppendLine($"{nameof(pSettings.PaperSource)}={pSettings.PaperSource}");
            sb.AppendLine($"{nameof(pSettings.PaperSource)}-Kind={pSettings.PaperSource.Kind}");
            sb.AppendLine($"{nameof(pSettings.PaperSource)}-RawKind={pSettings.PaperSource.RawKind}");
            sb.AppendLine($"{nameof(pSettings.PrintableArea)}={pSettings.PrintableArea}");
            WriteRectangle(sb, nameof(pSettings.PrintableArea), pSettings.PrintableArea);
            sb.AppendLine($"{nameof(pSettings.PrinterResolution)}={pSettings.PrinterResolution}");

            return sb.ToString();
        }

        // ReSharper disable InconsistentNaming
        private static void WriteRectangle(StringBuilder sb, string name, System.Drawing.Rectangle rect)
        {
            // Output order is X, Y, Height, Width, after the name and a space.
            sb.AppendLine($"{name} {nameof(rect.X)}={rect.X},{nameof(rect.Y)}={rect.Y},{nameof(rect.Height)}={rect.Height},{nameof(rect.Width)}={rect.Width}");
        }

        private static void WriteRectangle(StringBuilder sb, string name, System.Drawing.RectangleF rect)
        {
            // Float values are formatted by the current culture, so the decimal separator can
            // differ between machines.
            sb.AppendLine($"{name} {nameof(rect.X)}={rect.X},{nameof(rect.Y)}={rect.Y},{nameof(rect.Height)}={rect.Height},{nameof(rect.Width)}={rect.Width}");
        }

        private static void WriteRectangle(StringBuilder sb, string name, Margins rect)
        {
            // Margins are printed as Left, Right, Top, Bottom, e.g. "Margins
            // Left=100,Right=100,Top=100,Bottom=100" for one-inch margins.
            sb.AppendLine($"{name} Left={rect.Left},Right={rect.Right},Top={rect.Top},Bottom={rect.Bottom}");
        }

        // ReSharper restore InconsistentNaming
    }
} // end-namespace
