/// <summary>
/// Holds the settings form's current page, starting on the StateSettingFunc instance it creates and
/// exposes as SettingFuncState. show passes drawing on to the current page. closed resets the form
/// and the settings page.
/// </summary>
public class StateSelector
{
    private IState currectState;
    private IState stateSettingFunc;
    private SettingForm settingForm;

    public StateSelector(SettingForm settingForm)
    {
        this.stateSettingFunc = new StateSettingFunc(this, settingForm);
        currectState = this.stateSettingFunc;
        this.settingForm = settingForm;


    }

    public void show()
    {
        currectState.show();
    }


    public void closed()
    {
        settingForm.Reset(true);
        this.stateSettingFunc.closed();
    }

    public IState CurrectState
    {
        get { return currectState; }
        set { currectState = value; }
    }

    public IState SettingFuncState
    {
        get { return stateSettingFunc; }
    }

}
