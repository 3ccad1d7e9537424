/*
 * Holds private handlers that each relay a call to the Main component on the main camera, mostly
 * as a single call, while a few also touch scene objects directly. MainHand is fetched once in
 * Start and shared by every handler, so a handler that fires before Start has run would
 * dereference null. One handler starts a coroutine that fades a CameraEffect material to
 * transparent, then switches that effect off and tells Main to show its info again.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class AnimationEvent : MonoBehaviour
{
    private Main MainHand;

    private void Start()
    {
        // Looked up once here; every handler below dereferences MainHand, so none of them works
        // until Start has run.
        MainHand=Camera.mainCamera.GetComponent<Main>();
     
    }
    private void GuaShangMaJiang(int type)
    {
        MainHand.GuaPaiEvent(type);
    }
    private void XieZaiMaJiang(int type)
    {
        MainHand.XiaPaiEvent(type);
    }
    private void InsertGuaMj(int type)
    {
        MainHand.GuaMj(type);
    }

    private void InsertXieZaiMj(int type)
    {
        MainHand.XieZai(type);
    }

    private void InsertMoveMj(int type)
    { 
        
        MainHand.MoveEnd(type);
    
    }

    private void InsertStartMove(int type)
    {
        // Sets exactly one of Main's three hand-movement flags, chosen by the PaiMove value; any
        // other value matches no case and changes nothing.
        switch (type)
        {
            case (int)PaiMove.RightMoveActiveEvent:
                MainHand.IsMoveRightShouPai = true;
                break;
            case (int)PaiMove.DmMoveActiveEvent:
                MainHand.IsMoveDmShouPai = true;
                break;
            case (int)PaiMove.LeftMoveActiveEvent:
                MainHand.IsMoveLeftShouPai = true;
                break;
           
        
        }
    }
    private void PutOutXieZia()
    {
        MainHand.OutMjXieZai();
    
    }
    private void PutOutMusic()
    {
        MainHand.OutMjMusic();
    }

    private void RighbodyFalse()
    { 
    
    
    
    }
    private void Smoke()
    {
        MainHand.Smoking();
    }
    private void ZiMoXieZai()
    {
       MainHand.ZMXieZai();
    
    }
    private void ZiMoMaoYan()
    { 
    
        MainHand.ZMMaoYan();
    }

    private void LanPaiGuaPai()
    {
        MainHand.LanPaiGuaZai();
    }
    private void LanPaiXieZai()
    {
        MainHand.LanPaiXieZai();
    }
    private void PlayBrightAni()
    {
        Common.Log("success to play gradient_brighten animation!");
        // Activates the overlay, tints it black at about 65% opacity (alpha 0.6509), then starts
        // its brighten animation from that state.
        MainHand.JieSuanKuang["pingmuzhezhao"].active = true;
        MainHand.JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 0.6509f);
        MainHand.JieSuanKuang["pingmuzhezhao"].animation.Play("gradient_brighten");
    }

    private void GoBack()
    {
        // GameObject.Find returns null when no object has this name, so the clone must be in the
        // scene or this line throws.
        GameObject.Find("Camera_zimo02(Clone)").transform.position = new Vector3(0, 0,0);
    }
    private void GoBack13()
    {
        GameObject.Find("Camera_zimo13(Clone)").transform.position = new Vector3(0,8,6.2f);
    }
    private void LieHen()
    {
       
    
    }

    private void DESLieHen()
    {

    }

    private void PlayEvenAni()
    { 
   
        // Zimobright acts as a one-shot flag: the first call starts the fade and clears it, so the
        // next call takes the else branch and hides the overlay.
        if (MainHand.Zimobright)
        {
            Common.Log("texiao0 + MainHand.ZimoInt animation Play!");
            CameraEffect effect = GameObject.Find("TexiaoCamera").GetComponent<CameraEffect>();
            StartCoroutine(ChangeAlpha(effect.mat, effect));
            MainHand.Zimobright = false;
        }
        else
            MainHand.JieSuanKuang["pingmuzhezhao"].gameObject.active = false;
    }


    private void DisableRenderTexture()
    {
        Common.Log("MainHand.ZiMoTeXiaoCamera[texiao0 + MainHand.ZimoInt].gameObject.active = false;");
    
    }

	/// <summary>
	/// 胡牌推牌挂载
	/// </summary>
	private void WinCardPush(){
		Debug.Log("==胡牌推牌挂载111111111===");
		MainHand.CardPushGuaZai();
	}
	
    private IEnumerator ChangeAlpha(Material mr, CameraEffect ce)
    {
        // Each 0.01 s step lowers alpha by 0.05, so a start of 1.0 reaches 0 after about 20 steps;
        // if alpha is already 0 or below, the loop is skipped.
        while (mr.color.a > 0)
        {
            yield return new WaitForSeconds(0.01f);
            mr.color = new Color(mr.color.r, mr.color.g, mr.color.b, mr.color.a - 0.05f);
        }

        // With WinDir at None, OnPostRender matches no case and draws no quad, so the effect
        // vanishes once the fade ends.
        ce.WinDir = CameraEffect.WinDirection.None;
		Main m=Camera.mainCamera.GetComponent<Main>();
			m.ShowOrHideInfo(m.ZimoInt,true);
    }
    
    private void KouTingBackCardEvent()
    { 
       MainHand.KouTingGuaZai();
    
    }

    private void KouTingXieZaiEvent()
    {
      MainHand.KouTingXieZai();
    }

    private void JianGangXieZaiEvent()
    {
        MainHand.JianGangXieZai();
    }
}
