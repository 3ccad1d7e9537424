/*
 * Renders a secondary camera into a 1024-square render texture and hands it, with that camera's
 * view-projection matrix, to a Projector material as a shadow map. Start finds both cameras and
 * the projector, creates the texture and copies the main camera's clip planes and field of view
 * onto the projector. Each Update refits the secondary camera's orthographicSize and far plane
 * around the listed characters, recomputes the matrix, renders by hand and rebinds the texture;
 * holding A saves the texture as a PNG. Two helpers build view and orthographic matrices by hand.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

public class test : MonoBehaviour
{
    RenderTexture shadowTexture;
	Camera camera;
	Camera camera1;
	Shader depthShader;
	Projector proj;
	Matrix4x4 matVP;
	Matrix4x4 m_projMatrix;
	
	public List<Transform > CharactorList;
	
	

    // Use this for initialization
    void Start () {
		depthShader = Shader.Find ("depthShader");
		
		camera =GameObject.Find ("Main Camera").camera;
		camera1 = GameObject.Find ("Camera").camera;
		// Disabled so it renders only through the explicit Render call in Update, after its bounds
		// and matrix are refreshed.
		camera1.enabled = false;
		int ShadowMapRSize = 1024;
		shadowTexture = new RenderTexture (ShadowMapRSize, ShadowMapRSize, 0,RenderTextureFormat.ARGB32 );
		shadowTexture.name = "shadowTexture" + GetInstanceID ();
		shadowTexture.isPowerOfTwo = true;
		shadowTexture.hideFlags = HideFlags.DontSave;
		
		camera1.targetTexture = shadowTexture;
		
		
		proj = GameObject. Find("GameObject").GetComponent<Projector>();
		proj.nearClipPlane = camera.nearClipPlane;
		proj.farClipPlane = camera.farClipPlane;
		proj.fieldOfView = camera.fieldOfView;

		// The GPU-adjusted projection, with true for rendering into a texture, times the view
		// matrix maps world points into camera1's clip space.
		matVP = GL.GetGPUProjectionMatrix(camera1.projectionMatrix, true)* camera1.worldToCameraMatrix;
		proj.material.SetMatrix("ShadowMatrix",matVP);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Refitting and the matrix update come before Render, so ShadowMatrix and the shadow
		// texture describe the same camera setup in each frame.
		CreateCameraProjecterMatrix();
		proj.material.SetMatrix("ShadowMatrix", matVP);
        camera1 .Render();
		proj.material.SetTexture ("_ShadowTex",shadowTexture);
		
		if (Input.GetKey(KeyCode.A))
		{
			// Copies the render texture to CPU memory by making it the active target, reading its
			// pixels and then clearing the active target.
			Texture2D b = new Texture2D(shadowTexture.width, shadowTexture.height);
			RenderTexture.active = shadowTexture;
			b.ReadPixels(new Rect(0, 0, shadowTexture.width, shadowTexture.height), 0, 0);
			b.Apply();
			RenderTexture.active = null;
			// Overwrites 11.png in the streaming-assets folder on every frame that the key is
			// held.
			System.IO.File.WriteAllBytes(Application.streamingAssetsPath + "/11.png",b.EncodeToPNG());
			Destroy(b);
		}
	}
	
	
	void CreateCameraProjecterMatrix ()
	{
		
		// Bounds start inverted at ±500000 so the first character sets both min and max; with an
		// empty list they keep these start values.
		Vector3  MaxPosInView = -Vector3.one*500000;
		Vector3  MinPosInView = Vector3.one*500000;
		for(int i =0; i < CharactorList.Count ; i ++)
		{
			// worldToCameraMatrix gives Unity view space, where the camera looks down negative z,
			// so points in front of it have negative z.
			Vector3 posInCamera1View = camera1.worldToCameraMatrix.MultiplyPoint3x4 (CharactorList[i].position);
			if(posInCamera1View.x  >  MaxPosInView.x)
			{
				MaxPosInView.x = posInCamera1View.x ;
			}
			
			if(posInCamera1View.y  >  MaxPosInView.y)
			{
				MaxPosInView.y = posInCamera1View.y ;
			}
			if(posInCamera1View.z  >  MaxPosInView.z)
			{
				MaxPosInView.z = posInCamera1View.z ;
			}
			if(posInCamera1View.x  <  MinPosInView.x)
			{
				MinPosInView.x = posInCamera1View.x ;
			}
			
			if(posInCamera1View.y  <  MinPosInView.y)
			{
				MinPosInView.y = posInCamera1View.y ;
			}
			if(posInCamera1View.z  <  MinPosInView.z)
			{
				MinPosInView.z = posInCamera1View.z ;
			}
			
		
		}
		

	      Vector3 diagnalSize = MaxPosInView - MinPosInView; 

		Vector3 tempcenterPos  = MaxPosInView - MinPosInView;
		tempcenterPos.z = 0;
		float orthoHalfsize = tempcenterPos.magnitude;
		
		// orthographicSize is half the view height; for example, x and y extents of 6 and 8 give a
		// diagonal of 10 and a size of 10 / 1.8 ≈ 5.56.
		camera1.orthographicSize = orthoHalfsize/ 1.8f;
		
		// Reaches the farthest character (view space looks down -z) plus a margin of 50.
		camera1.farClipPlane = -MinPosInView.z  + 50;
		
		// Recomputed after the size and far plane change, because projectionMatrix reflects those
		// settings.
		matVP = GL. GetGPUProjectionMatrix (camera1.projectionMatrix, true)* camera1.worldToCameraMatrix;

		
		
	}
	
	/// <summary>
	/// Fills a world-to-view matrix whose rows are right, up and look, with a translation of minus
	/// each axis dotted with pos. The axes are normalized but not made perpendicular, so callers
	/// must pass perpendicular vectors. Example: pos (0,0,5) with look (0,0,1) gives dz = -5,
	/// moving the eye to the origin.
	/// </summary>
	void CreateViewMatrix(ref Matrix4x4 viewMatrix , Vector3 look, Vector3 up, Vector3 right, Vector3 pos)
	{
		look.Normalize();
		up.Normalize();
		right.Normalize();
		float dx = -Vector3.Dot(right, pos);
		float dy = -Vector3.Dot(up, pos);
		float dz = -Vector3.Dot(look, pos);


		viewMatrix.m00 = right.x; 
		viewMatrix.m10 = up.x; 
		viewMatrix.m20 = look.x; 
		viewMatrix.m30 = 0.0f;

		viewMatrix.m01 = right.y; 		
		viewMatrix.m11 = up.y;  	
		viewMatrix.m21 = look.y;  	
		viewMatrix.m31 = 0.0f;

		viewMatrix.m02 = right.z; 
		viewMatrix.m12 = up.z; 	
		viewMatrix.m22 = look.z; 	
		viewMatrix.m32 = 0.0f;

		viewMatrix.m03 = dx;	
		viewMatrix.m13 = dy;  	
		viewMatrix.m23 = dz;  
		viewMatrix.m33 = 1.0f;
	}

	/// <summary>
	/// Maps a view-space box to x and y in -1..1 and z in 0..1. Example: x from 2 to 6 gives deltaX
	/// 0.5 and bias_x -2, so 2 maps to -1 and 6 to 1. A box with zero size on any axis divides by
	/// zero.
	/// </summary>
	void CreateOrthogonalProjectMatrix(ref Matrix4x4 projectMatrix , Vector3 v3MaxInViewSpace, Vector3 v3MinInViewSpace)
	{
		float deltaX =  2.0f / (v3MaxInViewSpace.x - v3MinInViewSpace.x);
		float deltaY = 2.0f / (v3MaxInViewSpace.y - v3MinInViewSpace.y);

		float bias_x = - 0.5f * (v3MaxInViewSpace.x + v3MinInViewSpace.x) *  deltaX;
		float bias_y = -0.5f * (v3MaxInViewSpace.y + v3MinInViewSpace.y) * deltaY;
		float bias_z ,deltaZ ;
		deltaZ = 1.0f / (v3MaxInViewSpace.z - v3MinInViewSpace.z);
		bias_z = 0 - v3MinInViewSpace.z * deltaZ;

		projectMatrix.m00 = deltaX;		projectMatrix.m01 = 0;			projectMatrix.m02 = 0;		projectMatrix.m03 = bias_x;		
		projectMatrix.m10 = 0;			projectMatrix.m11 = deltaY; 		projectMatrix.m12 = 0;		projectMatrix.m13 = bias_y; 
		projectMatrix.m20 = 0; 			projectMatrix.m21 = 0;			projectMatrix.m22 = deltaZ;	projectMatrix.m23 = bias_z;
		projectMatrix.m30 = 0;			projectMatrix.m31 = 0;			projectMatrix.m32 = 0;		projectMatrix.m33 = 1;			
	}

	
}
