/*
 * Stand-in for the reporting toolkit's report model: a report with its bands, controls and
 * subreports as plain properties. Its layout is saved and loaded in a plain XML format of this
 * stand-in's own (name, display name, orientation, object data source type, subreports), and in
 * place of the toolkit's renderer it builds a plain document of what it would print.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Xml.Linq;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.Services;
using DevExpress.XtraReports.Web.ClientControls;

namespace DevExpress.XtraReports.UI;

public enum RightToLeft
{
    No,
    Yes,
}

public enum RightToLeftLayout
{
    No,
    Yes,
}

public class StylePriority
{
    public bool UseFont { get; set; } = true;

    public bool UseBackColor { get; set; } = true;

    public bool UseBorderColor { get; set; } = true;
}

public class XRControl
{
    public string Name { get; set; }

    public PointFloat LocationFloat { get; set; }

    public SizeF SizeF { get; set; }

    public float HeightF { get; set; }

    public Color BackColor { get; set; }

    public Color BorderColor { get; set; }

    public DXFont Font { get; set; }

    public StylePriority StylePriority { get; } = new();

    public List<XRControl> Controls { get; } = new();
}

public class Band : XRControl
{
}

public class TopMarginBand : Band
{
}

public class BottomMarginBand : Band
{
}

public class PageHeaderBand : Band
{
}

public class ReportHeaderBand : Band
{
}

public class DetailBand : Band
{
    public bool Expanded { get; set; } = true;
}

public class XRLine : XRControl
{
}

public class XRPictureBox : XRControl
{
    public ImageAlignment ImageAlignment { get; set; }

    public ImageSource ImageSource { get; set; }

    public ImageSizeMode Sizing { get; set; }
}

public class XRSubreport : XRControl
{
    public XtraReport ReportSource { get; set; }

    public string ReportSourceUrl { get; set; }

    public event EventHandler BeforePrint;

    internal void OnBeforePrint() => BeforePrint?.Invoke(this, EventArgs.Empty);
}

public record ReportDocument(
    string Name,
    string DisplayName,
    bool Landscape,
    bool RightToLeft,
    string Culture,
    object Data,
    List<ReportDocument> Subreports);

public class XtraReport : Component, IServiceContainer, ISupportInitialize
{
    private readonly ServiceContainer services = new();

    public XtraReport()
    {
        Name = GetType().Name;
    }

    public string Name { get; set; }

    public string DisplayName { get; set; }

    public bool Landscape { get; set; }

    public RightToLeft RightToLeft { get; set; }

    public RightToLeftLayout RightToLeftLayout { get; set; }

    public object DataSource { get; set; }

    public List<Band> Bands { get; } = new();

    public DXFont Font { get; set; }

    public DXMargins Margins { get; set; }

    public int PageHeight { get; set; }

    public int PageWidth { get; set; }

    public DXPaperKind PaperKind { get; set; }

    public string Version { get; set; }

    public string Culture { get; private set; }

    internal IEnumerable<XRSubreport> Subreports => Bands.SelectMany(b => b.Controls).OfType<XRSubreport>();

    /// <summary>
    /// This stub only records the culture name, which is later copied into the document; the
    /// toolkit applies the report's stored localized property values for that culture.
    /// </summary>
    public void ApplyLocalization(string cultureName) => Culture = cultureName;

    /// <summary>
    /// This stub writes only the name, display name, landscape flag, object data source type and
    /// the subreports' names and URLs, so bands, controls, fonts, margins, page and right-to-left
    /// settings are lost, whereas the toolkit saves the whole layout.
    /// </summary>
    public void SaveLayoutToXml(Stream stream)
    {
        static XAttribute Attribute(string name, object value) => value == null ? null : new XAttribute(name, value);

        new XElement(
            "XtraReport",
            Attribute("Name", Name),
            Attribute("DisplayName", DisplayName),
            Attribute("Landscape", Landscape),
            (DataSource as ObjectDataSource)?.DataSource is Type type
                ? new XElement("ObjectDataSource", Attribute("Type", type.AssemblyQualifiedName))
                : null,
            Subreports.Select(s => new XElement("XRSubreport", Attribute("Name", s.Name), Attribute("ReportSourceUrl", s.ReportSourceUrl))))
            .Save(stream);
    }

    public static XtraReport FromXmlStream(Stream stream, bool loadState)
    {
        var layout = XElement.Load(stream);
        var report = new XtraReport
        {
            Name = (string)layout.Attribute("Name"),
            DisplayName = (string)layout.Attribute("DisplayName"),
            Landscape = (bool?)layout.Attribute("Landscape") ?? false,
        };
        if (layout.Element("ObjectDataSource") is { } objectDataSource)
        {
            report.DataSource = new ObjectDataSource
            {
                DataSource = DeserializationSettings.GetTrustedType((string)objectDataSource.Attribute("Type")),
            };
        }

        // This stub puts every subreport into one band named Detail and keeps no other bands; the
        // toolkit restores the layout's own bands and controls.
        var detail = new DetailBand { Name = "Detail" };
        detail.Controls.AddRange(layout.Elements("XRSubreport").Select(s => new XRSubreport
        {
            Name = (string)s.Attribute("Name"),
            ReportSourceUrl = (string)s.Attribute("ReportSourceUrl"),
        }));
        report.Bands.Add(detail);
        return report;
    }

    public async Task<ReportDocument> CreateDocumentAsync(IServiceProvider serviceProvider)
    {
        try
        {
            var subreports = new List<ReportDocument>();
            foreach (var subreport in Subreports.ToList())
            {
                if (subreport.ReportSource == null && subreport.ReportSourceUrl != null)
                {
                    var provider = (IReportProviderAsync)(services.GetService(typeof(IReportProviderAsync))
                        ?? serviceProvider.GetService(typeof(IReportProviderAsync)));
                    subreport.ReportSource = await provider.GetReportAsync(subreport.ReportSourceUrl, new ReportProviderContext());
                }

                subreport.OnBeforePrint();
                if (subreport.ReportSource != null)
                {
                    subreports.Add(await subreport.ReportSource.CreateDocumentAsync(serviceProvider));
                }
            }

            var data = DataSource is ObjectDataSource objectDataSource ? objectDataSource.DataSource : DataSource;
            return new ReportDocument(
                Name, DisplayName, Landscape, RightToLeft == RightToLeft.Yes, Culture, data is Type ? null : data, subreports);
        }
        catch (Exception e) when (e is not DocumentCreationException)
        {
            throw new DocumentCreationException(e.Message, e);
        }
    }

    void ISupportInitialize.BeginInit()
    {
    }

    void ISupportInitialize.EndInit()
    {
    }

    object IServiceProvider.GetService(Type serviceType) => services.GetService(serviceType);

    void IServiceContainer.AddService(Type serviceType, object serviceInstance) => services.AddService(serviceType, serviceInstance);

    void IServiceContainer.AddService(Type serviceType, object serviceInstance, bool promote) =>
        services.AddService(serviceType, serviceInstance, promote);

    void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback) => services.AddService(serviceType, callback);

    void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) =>
        services.AddService(serviceType, callback, promote);

    void IServiceContainer.RemoveService(Type serviceType) => services.RemoveService(serviceType);

    void IServiceContainer.RemoveService(Type serviceType, bool promote) => services.RemoveService(serviceType, promote);
}
