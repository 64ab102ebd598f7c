/*
 * Lays out a single-band A4 header: a logo stretched across the printable width above a 2-high
 * hot-track rule. Margin and detail bands have zero height, so only the header band takes space.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using DevExpress.XtraReports.UI;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Reports
{
    public class CompanyHeader : global::DevExpress.XtraReports.UI.XtraReport
    {
        public CompanyHeader()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components may be null, so it is checked first; base.Dispose runs in either case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Reports.CompanyHeader));
            this.TopMargin = new global::DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new global::DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new global::DevExpress.XtraReports.UI.DetailBand();
            this.ReportHeader = new global::DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLine1 = new global::DevExpress.XtraReports.UI.XRLine();
            this.pictureBox1 = new global::DevExpress.XtraReports.UI.XRPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // Detail
            // 
            this.Detail.Expanded = false;
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new global::DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine1,
            this.pictureBox1});
            this.ReportHeader.Font = new global::DevExpress.Drawing.DXFont("SST", 9.75F);
            this.ReportHeader.HeightF = 117.3497F;
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.StylePriority.UseFont = false;
            // 
            // xrLine1
            // 
            this.xrLine1.BackColor = System.Drawing.SystemColors.HotTrack;
            this.xrLine1.BorderColor = System.Drawing.SystemColors.HotTrack;
            this.xrLine1.LocationFloat = new global::DevExpress.Utils.PointFloat(7.947285E-06F, 115.3497F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(806.9999F, 2F);
            this.xrLine1.StylePriority.UseBackColor = false;
            this.xrLine1.StylePriority.UseBorderColor = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.ImageAlignment = global::DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            this.pictureBox1.ImageSource = new global::DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox1.ImageSource"));
            this.pictureBox1.LocationFloat = new global::DevExpress.Utils.PointFloat(7.947286E-06F, 0F);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeF = new System.Drawing.SizeF(807F, 115.3497F);
            this.pictureBox1.Sizing = global::DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // CompanyHeader
            // 
            this.Bands.AddRange(new global::DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail,
            this.ReportHeader});
            this.Font = new global::DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new global::DevExpress.Drawing.DXMargins(10F, 10F, 0F, 0F);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = global::DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.Version = "24.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        #region Designer generated variables

        private System.ComponentModel.IContainer components;
        private global::DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private global::DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private global::DevExpress.XtraReports.UI.DetailBand Detail;
        private global::DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        /// <summary>
        /// Widths match: the 827 page width minus the 10 + 10 side margins leaves 807. The rule
        /// starts at y 115.3497 and is 2 high, so it ends exactly at the 117.3497 band height.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRLine xrLine1;
        /// <summary>
        /// The image is read from the class resources under pictureBox1.ImageSource and stretched
        /// to fill 807 by 115.3497, so its aspect ratio is not kept.
        /// </summary>
        private global::DevExpress.XtraReports.UI.XRPictureBox pictureBox1;

        #endregion
    }
}
