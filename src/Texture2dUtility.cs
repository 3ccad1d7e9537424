using System;
using UnityEngine;

public class Texture2dUtility 
{

	/**
	 *	Scaling Images
	 */
	public static Texture2D ScaleTexture2D(Texture2D source,int targetWidth,int targetHeight)
	{
		Texture2D result=new Texture2D(targetWidth,targetHeight,source.format,true);
		Color[] rpixels=result.GetPixels(0);
		// This reduces to 1/targetWidth. For example, a 200-wide source scaled to 100 gives
		// incX=0.01, so column 50 samples u=0.5.
		float incX=((float)1/source.width)*((float)source.width/targetWidth);
		float incY=((float)1/source.height)*((float)source.height/targetHeight);
		Common.Log("rpixels.Length:"+rpixels.Length);
		for(int px=0;px<rpixels.Length;px++)
		{
			if(px==0)
			{
				rpixels[px]=source.GetPixelBilinear(0,0);
			}
			else
			{
				rpixels[px]=source.GetPixelBilinear(incX*((float)px%targetWidth),incY*((float)Math.Floor((float)px/targetWidth)));
			}
		}
		result.SetPixels(rpixels,0);
		result.Apply();
		return result;
	}
	
	/**
	 * 旋转图片
	 */
	public Texture2D RotateTexture(Texture2D texture,float angle)
	{
		Common.Log("rotating");
		Texture2D result=new Texture2D(texture.width,texture.height);
		int i,j;
		float finalOffset_x,finalOffset_y;
		float deltaX_X,deltaX_Y,deltaY_X,deltaY_Y,tmpDeltaY_X,tmpDeltaY_Y;
		int imgWidth=texture.width;
		int imgHeight=texture.height;
		// Rotating the corner (-w/2,-h/2) and adding the centre back gives the source position for
		// destination (0,0).
		float offset_x=Rot_x(angle,-imgWidth/2.0f,-imgHeight/2.0f)+imgWidth/2.0f;
		float offset_y=Rot_y(angle,-imgWidth/2.0f,-imgHeight/2.0f)+imgHeight/2.0f;
		
		deltaX_X=Rot_x(angle,1,0);
		deltaX_Y=Rot_y(angle,1,0);
		deltaY_X=Rot_x(angle,0,1);
		deltaY_Y=Rot_y(angle,0,1);
		
		tmpDeltaY_X=offset_x;
		tmpDeltaY_Y=offset_y;
		
		for(i=0;i<texture.width;i++)
		{
			finalOffset_x=tmpDeltaY_X;
			finalOffset_y=tmpDeltaY_Y;
			for(j=0;j<texture.height;j++)
			{
				// The step is added before sampling, so row j reads the source at offset j+1 along
				// the rotated y axis.
				finalOffset_x+=deltaY_X;
				finalOffset_y+=deltaY_Y;
				result.SetPixel((int)Math.Floor((float)i),(int)Math.Floor((float)(j)),GetPixel(texture,finalOffset_x,finalOffset_y));
			}
			tmpDeltaY_X+=deltaX_X;
			tmpDeltaY_Y+=deltaX_Y;
		}
		result.Apply();
		return result;
	}
	
	/**
	 * 获取图片像素
	 * @param texture
	 * @param x
	 * @param y
	 */
	private Color GetPixel(Texture2D texture,float x,float y)
	{
		Color color;
		int x1=(int)Math.Floor(x);
		int y1=(int)Math.Floor(y);
		
		// Out-of-range source points become transparent, so the corners uncovered by the rotation
		// come out clear.
		if(x1>texture.width||x1<0||y1>texture.height||y1<0)
		{
			color=Color.clear;
		}
		else
		{
			color=texture.GetPixel(x1,y1);
		}
		
		return color;
	}
	
	/**
	 * Rotate x, keeping y and z the same.
	 * @param angle	The angle to rotate by, in degrees.
	 * @param x	The x coordinate of the point to rotate.
	 * @param y	The y coordinate of the point to rotate.
	 * @return	A value for the rotated x-coordinate.
	 */
	private float Rot_x(float angle,float x,float y)
	{
		// The angle is in degrees and converted to radians. This is the first row of the standard
		// 2D rotation matrix.
		float cos=Mathf.Cos(angle/180.0f*Mathf.PI);
		float sin=Mathf.Sin(angle/180.0f*Mathf.PI);
		return (x*cos+y*(-sin));
	}
	
	/**
	 * Rotate y, keeping x and z the same.
	 * @param angle	The angle to rotate by, in degrees.
	 * @param x	The x coordinate of the point to rotate.
	 * @param y	The y coordinate of the point to rotate.
	 * @return	A value for the rotated y-coordinate.
	 */
	private float Rot_y(float angle,float x,float y)
	{
		float cos=Mathf.Cos(angle/180.0f*Mathf.PI);
		float sin=Mathf.Sin(angle/180.0f*Mathf.PI);
		return (x*sin+y*cos);
	}
}
