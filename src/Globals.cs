using System;
using HBUI.View;
using SetUp.Windows;

// The views that the host application's later calls reach. Both classes hold WPF types, so they
// are only loaded by the WPF entry points.
internal static class Globals
{
    internal static HomeBaseView m_homebaseview;
}

internal static class ConfigureFeaturesGlobals
{
    internal static SubscriptionFeaturesSetup m_subscriptionFeaturesSetupUserControl;

    internal static IntPtr m_featuresSetupHostWindow;
}
