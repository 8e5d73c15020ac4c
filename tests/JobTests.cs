using System;
using System.IO;
using System.Reflection;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static string Start() =>
        Device.Start(Assembly.Load("InfosRadarsAndroid"), Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N")));

    [Fact]
    public void FirstStartOpensLoginAndOfflineAlertClosesApp()
    {
        Assert.Contains("== LoginActivity ==", Start());
        Device.Current.NetworkOn = false;
        var screen = Device.Run("restart");
        Assert.Contains("Vous n'êtes pas connecté", screen);
        Assert.Contains("== app closed ==", Device.Run("ok"));
    }
}
