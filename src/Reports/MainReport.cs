/*
 * Lays out an A4 page with a company-header subreport in the page header and a content subreport
 * in the detail band. The constructor sets right-to-left layout and localization from the current
 * UI culture on the report itself. It also hooks the content subreport so the same two steps run
 * on the report it holds each time it is about to print.
 */
using DevExpress.XtraReports.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using Ixtetor.Galralin.Reporting.AspNetCore;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Reports {

    public class MainReport : global::DevExpress.XtraReports.UI.XtraReport {
        private IContainer components = null;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        public XRSubreport SubReport;
        public XRSubreport CompanyHeader;
        private PageHeaderBand PageHeader;


        public MainReport() {
            this.SetDirection(this);
            this.SetCurrentLocalization(this);
            this.InitializeComponent();
            // ReportSource is read when printing starts, so a source assigned after construction
            // is still covered, and a subreport with no source is skipped by the null checks.
            SubReport.BeforePrint += (s, e) => {
                var subReport = s as XRSubreport;
                if (subReport != null) {
                    this.SetDirection(subReport.ReportSource);
                    this.SetCurrentLocalization(subReport.ReportSource);
                }
            };
        }

        private void SetDirection(XtraReport report) {
            if (report == null) {
                return;
            }

            // Only right-to-left cultures change anything; under other cultures the report keeps
            // its existing direction settings.
            if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft) {
                report.RightToLeft = global::DevExpress.XtraReports.UI.RightToLeft.Yes;
                report.RightToLeftLayout = global::DevExpress.XtraReports.UI.RightToLeftLayout.Yes;
            }
        }

        private void SetCurrentLocalization(XtraReport report) {
            if (report == null) {
                return;
            }

            // The culture is read at each call, so the subreport gets the culture current when it
            // prints.
            report.ApplyLocalization(System.Globalization.CultureInfo.CurrentUICulture);
        }

        protected override void Dispose(bool disposing) {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.TopMargin = new global::DevExpress.XtraReports.UI.TopMarginBand();
            this.CompanyHeader = new global::DevExpress.XtraReports.UI.XRSubreport();
            this.BottomMargin = new global::DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new global::DevExpress.XtraReports.UI.DetailBand();
            this.SubReport = new global::DevExpress.XtraReports.UI.XRSubreport();
            this.PageHeader = new global::DevExpress.XtraReports.UI.PageHeaderBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            // 
            // CompanyHeader
            // 
            this.CompanyHeader.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 0F);
            this.CompanyHeader.Name = "CompanyHeader";
            this.CompanyHeader.SizeF = new System.Drawing.SizeF(807.0001F, 100F);
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 2.083333F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new global::DevExpress.XtraReports.UI.XRControl[] {
            this.SubReport});
            this.Detail.Name = "Detail";
            // 
            // SubReport
            // 
            this.SubReport.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 0F);
            this.SubReport.Name = "SubReport";
            this.SubReport.SizeF = new System.Drawing.SizeF(807F, 100F);
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new global::DevExpress.XtraReports.UI.XRControl[] {
            this.CompanyHeader});
            this.PageHeader.Name = "PageHeader";
            // 
            // MainReport
            // 
            this.Bands.AddRange(new global::DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail,
            this.PageHeader});
            this.Font = new global::DevExpress.Drawing.DXFont("El Messiri", 10F);
            this.Margins = new global::DevExpress.Drawing.DXMargins(10F, 10F, 0F, 2.083333F);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = global::DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.Version = "24.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
