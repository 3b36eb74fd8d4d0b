/*
 * Shows either a supplied texture or a default sprite in the user image slot, turning one on and
 * the other off.
 */
using UnityEngine;

public class UserImageScript : MonoBehaviour
{
	protected GameObject _imageTextureObj;
	protected GameObject _imageDefaultSpriteObj;
	
	protected UITexture _imageTextureScript;
	protected UISprite _imageDefaultSpriteScript;

	private void Awake()
	{
		_imageTextureObj = transform.Find("UserImageTexture").gameObject;
		_imageDefaultSpriteObj = transform.Find("UserImageDefaultSprite").gameObject;
		_imageTextureScript = _imageTextureObj.GetComponent<UITexture>();
		_imageDefaultSpriteScript = _imageDefaultSpriteObj.GetComponent<UISprite>();
	}
	
	public void SetImageFromTexture(Texture texture, float width, float height)
	{
		_imageTextureObj.SetActive(true);
		_imageDefaultSpriteObj.SetActive(false);
		
		_imageTextureScript.mainTexture = texture;
		_imageTextureScript.shader = Shader.Find("Unlit/Transparent Colored (SoftClip)");
		
		// The texture is sized through its local scale, with z kept at 1.
		_imageTextureObj.transform.localScale = new Vector3(width, height, 1f);
	}
	
	public void SetImageToDefaultSprite()
	{
		_imageTextureObj.SetActive(false);
		_imageDefaultSpriteObj.SetActive(true);
	}
}
