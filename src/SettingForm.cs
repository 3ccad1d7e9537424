/*
 * Hosts the settings window. show draws a full-screen backdrop and a GUI window whose body is
 * handed to a StateSelector, which switches among the pages that share this form. The form also
 * carries the photo bytes and the image path that the pages pass to each other, and Reset clears
 * them.
 */
using UnityEngine;

public class SettingForm 
{
    private SettingFormState currectState;
    private Rect position;
    private StateSelector stateSelector;
    private Rect dragFormPosition;

    public string filePath;
    protected Texture2D directoryImage;
    protected Texture2D fileImage;

    private GUISkin mySkin;
    private byte[] photo;


    public SettingForm(Rect position,SettingFormState state)
    {
        this.position = position;
        this.dragFormPosition = new Rect(position.x,position.y,position.width/4,dragFormPosition.height/4);
        this.currectState = state;
        this.stateSelector = new StateSelector(this);
        this.photo = null;
    }

    /// <summary>
    /// GUI.skin is saved and restored at the end so that style changes made inside the window do
    /// not reach later GUI code. When the form is hidden, nothing is drawn.
    /// </summary>
    public void show()
    {
        mySkin = GUI.skin;
        if (currectState == SettingFormState.HIDE_FORM)
        {
            return;
        }
        // This empty full-screen button sits under the window and absorbs clicks, so controls
        // behind the form cannot be used while it is open.
        GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "bk");
        position = GUI.Window(5, position, drawSettingForm, string.Empty, "setting_bg");
        GUI.BringWindowToFront(5);
        GUI.skin = mySkin;
    }

    private void drawSettingForm(int winId)
    {
        GUI.contentColor = Color.blue;
        
        // Closing hides the form, clears the photo and path, and lets the selector reset the
        // settings page. The current page is still drawn for this frame below.
        if (GUI.Button(new Rect(460, 15, 16, 16), string.Empty, "bt_close"))
        {
            
            currectState = SettingFormState.HIDE_FORM;
            Reset(true);
            this.stateSelector.closed();
           
        }
        
        stateSelector.show();       
    }

    public void Reset(bool clearFilePath)
    {
            this.photo = null;
            if (clearFilePath)
            {
                this.filePath = string.Empty;
            }
    }

    public SettingFormState CurrectState {
        get { return currectState; }
        set {currectState = value;}
    }

    public string ImageFilePath
    {
        get { return filePath; }
        set { filePath  = value; }
    }
    public byte[] Photo 
    {
        get { return photo; }
        set { photo = value; } 
    }
    public Rect Position {
        get { return position; }
        set { position = value; }
    }


}
