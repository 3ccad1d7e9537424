/*
 * Each case opens the hall, sometimes unticks the agreement box, tries to log in, and expects the
 * panel to show the tip for the check that fails.
 */
using UnityEngine;
using Xunit;

[Collection("GlobalState")]
public class LoginPanelTests
{
    [Theory]
    [InlineData("", "123456", false, "zTiShi  [UILabel] 账号不能为空！")]
    [InlineData("test1", "", false, "pTiShi  [UILabel] 密码不能为空！")]
    [InlineData("test1", "123456", true, "XTiShi  [UILabel] 您是否同意条款?")]
    public void Login_panel_checks_show_their_tip(string account, string password, bool untickAgree, string tip)
    {
        Harness.OpenHall();
        if (untickAgree) EngineHost.Click("Checkbox");
        Harness.Login(account, password);
        Assert.True(Harness.Shows(tip), EngineHost.Look());
    }
}
