/*
 * Replaces each object data source in a report that still holds a type with the data its report
 * provider returns for that output type. Input comes from the current HTTP context: a ready input
 * object, plus a query string whose values are converted onto the public read-write properties of
 * the input type, creating the input object when none exists. A failure is logged, recorded on the
 * HTTP context and leaves that source empty, and the loop goes on to the next source. Process
 * blocks on the async path for callers that cannot await.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.Native.Data;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Ixtetor.Galralin.DependencyInjection;
using Ixtetor.Galralin.Reporting;
using Ixtetor.Galralin.Reporting.Reports;
using Ixtetor.Galralin.Threading;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

internal class ObjectDataSourceInjector : IObjectDataSourceInjector
{
    protected ILogger<ObjectDataSourceInjector> Logger { get; }

    private IGalralinLazyServiceProvider LazyServiceProvider { get; }

    public ObjectDataSourceInjector(
        IGalralinLazyServiceProvider lazyServiceProvider,
        ILogger<ObjectDataSourceInjector> logger)
    {
        LazyServiceProvider = lazyServiceProvider ?? throw new ArgumentNullException(nameof(lazyServiceProvider));

        Logger = logger;
    }

    public void Process(XtraReport report)
    {
        AsyncHelper.RunSync(() => ProcessAsync(report));
    }

    public async Task ProcessAsync(XtraReport report)
    {
        var enumerator = new UniqueDataSourceEnumerator();

        foreach (var dataSource in enumerator.EnumerateDataSources(report, true))
        {
            // Only sources whose DataSource is still a Type are filled, so a source that already
            // holds data is left alone.
            if (dataSource is ObjectDataSource ods && ods.DataSource is Type dataSourceType)
            {
                var reportProviderManager = LazyServiceProvider.GetRequiredService<IGalralinReportProviderManager>();
                var inputValue = LazyServiceProvider.GetRequiredService<IHttpContextAccessor>().GetReportInput();
                var inputQuery = LazyServiceProvider.GetRequiredService<IHttpContextAccessor>().GetReportInputQuery();
                try
                {
                    // When no input type is found, the query is ignored and the context's input
                    // object, possibly null, is passed unchanged.
                    var inputType = await reportProviderManager.GetInputTypeByOutputTypeAsync(dataSourceType);
                    if (inputType != null)
                    {
                        FillInputValue(inputType, inputQuery, ref inputValue);
                    }

                    ods.DataSource = await reportProviderManager.GetByOutputTypeAsync(dataSourceType, inputValue?.As<IReportInput>());
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                    LazyServiceProvider.GetRequiredService<IHttpContextAccessor>().SetReportResultError(e);
                    // Clearing the source means it carries no data, while the other sources of the
                    // report are still processed.
                    ods.DataSource = null;
                }
            }
        }
    }

    private void FillInputValue(Type inputType, string inputQuery, ref object inputValue)
    {
        // A null or empty query yields null, so no input object is created and the existing one is
        // not touched.
        var parsedInputQuery = QueryHelpers.ParseNullableQuery(inputQuery);
        if (parsedInputQuery == null)
        {
            return;
        }

        if (inputValue == null)
        {
            // The input type needs a public parameterless constructor, and any exception thrown
            // here is caught by ProcessAsync.
            inputValue = Activator.CreateInstance(inputType);
        }

        var properties = inputType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(x => x.CanWrite && x.CanRead);
        foreach (var prop in properties)
        {
            // A repeated key reaches Parse as its values joined with commas, so "Count=5&Count=6"
            // becomes "5,6", which an int property cannot convert, and the exception is then
            // caught by ProcessAsync.
            if (parsedInputQuery.TryGetValue(prop.Name, out var strings))
            {
                var propValue = Parse(strings, prop.PropertyType);
                // A null conversion result leaves the property's current value in place.
                if (propValue != null)
                {
                    prop.SetValue(inputValue, propValue);
                }
            }
        }
    }

    public object Parse(string valueToConvert, Type dataType)
    {
        var converter = TypeDescriptor.GetConverter(dataType);
        // Invariant culture makes "1.5" parse the same way whatever the server's culture is, and
        // text that cannot be converted throws.
        return converter.ConvertFromString(null, CultureInfo.InvariantCulture, valueToConvert);
    }
}
