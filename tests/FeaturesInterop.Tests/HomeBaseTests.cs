/*
 * Covers the home base window and the home page insights window entry points. A service arrives as
 * three std strings and lands in QBServiceManager keyed by its id. The id, at 22 characters, is
 * the long string, while the name and subtype are short. Insights widgets count their refreshes,
 * and the test traces the permission and dirty flags through those counts. TraceCapture collects
 * the trace output for the error and tab logging checks.
 */
using System;
using System.Collections.Generic;
using HBServiceEngine;
using HomePageInsights.Model;
using Xunit;

public unsafe class HomeBaseTests
{
    [Fact]
    public void ServicesArriveAsNameIdAndSubtypeFromShortAndLongStrings()
    {
        Module1.HomeBaseWindowLoadServiceAndLaunch(NativeHost.NewStdString("Payroll"), NativeHost.NewStdString("svc-payroll-enhanced-2"), NativeHost.NewStdString("7"));
        LoadedService service = QBServiceManager.Instance.Services["svc-payroll-enhanced-2"];
        Assert.Equal(new[] { "Payroll", "svc-payroll-enhanced-2", "7" }, new[] { service.Name, service.Id, service.SubtypeId });
        // A single load-and-launch call gives a LaunchCount of 1. Unloading then empties the
        // service table.
        Assert.Equal(1, service.LaunchCount);
        Module1.HomeBaseWindowUnloadServices();
        Assert.Empty(QBServiceManager.Instance.Services);

        // A newly constructed window has a null handle. Assign copies the handle 0x2A0 from the
        // other window's first slot.
        HomeBaseWindow* window = Module1.HomeBaseWindowConstruct(Host.New<HomeBaseWindow>());
        Assert.True(Module1.HomeBaseWindowGetHandle(window) == null);
        HomeBaseWindow* other = Host.New<HomeBaseWindow>();
        *(int*)other = 0x2A0;
        Module1.HomeBaseWindowAssign(window, other);
        Assert.True(Module1.HomeBaseWindowGetHandle(window) == (HWND__*)0x2A0);
    }
}

public class HomePageInsightsTests
{
    /// <summary>
    /// Lists each widget's RefreshCount in the dictionary's value order. The asserts expect four
    /// widgets.
    /// </summary>
    private static int[] Refreshes()
    {
        List<int> counts = new List<int>();
        foreach (Widget widget in InsightsRepository.Instance.Widgets.Values)
        {
            counts.Add(widget.RefreshCount);
        }
        return counts.ToArray();
    }

    [Fact]
    public void WidgetsRefreshOnlyWithPermissionAndWhenDirty()
    {
        Module1.HomePageInsightsWindowCoFileOpened();
        Assert.True(InsightsRepository.IsCoFileOpen);
        // Only the second argument triggers a refresh. (true, false) leaves all counts at 0, while
        // (false, true) raises all four to 1.
        Module1.HomePageInsightsWindowHomePageLoad(true, false);
        Assert.Equal(new[] { 0, 0, 0, 0 }, Refreshes());
        Module1.HomePageInsightsWindowHomePageLoad(false, true);
        Assert.Equal(new[] { 1, 1, 1, 1 }, Refreshes());
        Module1.HomePageInsightsWindowMarkWidgetDirty(2);
        // Refreshing dirty widgets with false does nothing. With true, only the widget marked 2
        // refreshes, which is the second count: 1, 2, 1, 1.
        Module1.HomePageInsightsWindowRefreshDirtyWidgets(false);
        Assert.Equal(new[] { 1, 1, 1, 1 }, Refreshes());
        Module1.HomePageInsightsWindowRefreshDirtyWidgets(true);
        Assert.Equal(new[] { 1, 2, 1, 1 }, Refreshes());
        // A full load refreshes every widget again, giving 2, 3, 2, 2.
        Module1.HomePageInsightsWindowHomePageLoad(true, true);
        Assert.Equal(new[] { 2, 3, 2, 2 }, Refreshes());

        Module1.HomePageInsightsWindowSetLeftNavStatus(true);
        Module1.HomePageInsightsWindowHomePageResized(800, 600);
        Assert.True(InsightsRepository.IsLeftNavVisible);
        Assert.Equal(new[] { 800, 600 }, new[] { InsightsRepository.Instance.Width, InsightsRepository.Instance.Height });
        // Closing the company file clears the open flag and resets every refresh count to 0.
        Module1.HomePageInsightsWindowCoFileClosed();
        Assert.False(InsightsRepository.IsCoFileOpen);
        Assert.Equal(new[] { 0, 0, 0, 0 }, Refreshes());
    }

    [Fact]
    public void AnUnknownWidgetIsLoggedAndRethrownAndTabClicksAreLogged()
    {
        using (TraceCapture trace = new TraceCapture())
        {
            // Widget 99 does not exist. The error is expected to be traced with the method name
            // and the id before the KeyNotFoundException escapes.
            Assert.Throws<KeyNotFoundException>(() => Module1.HomePageInsightsWindowMarkWidgetDirty(99));
            Module1.HomePageInsightsWindowLogTabClick(3);
            Assert.Contains(trace.Lines, line => line.Contains("Error") && line.Contains("MarkWidgetDirty") && line.Contains("99"));
            Assert.Contains(trace.Lines, line => line.Contains("Insights tab clicked: 3"));
        }
    }
}
