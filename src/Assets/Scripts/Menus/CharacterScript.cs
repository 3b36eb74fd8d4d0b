/*
 * Switches a character sprite between a normal and a happy face and can play a sparkle effect at a
 * fixed offset over the happy face. Awake creates the sparkle prefab once and leaves it inactive,
 * and the state methods only show, move or hide it.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour
{
	protected GameObject _characterSpriteObj;
	protected GameObject _sparkleObj;

	protected UISprite _characterSpriteScript;
	protected SparkleScript _sparkleScript;

	protected Vector3 _sparkleHappyPosition = new Vector3(10f, 90f, -1f);

	private void Awake()
	{
		_characterSpriteObj = transform.Find("CharacterSprite").gameObject;
		_characterSpriteScript = _characterSpriteObj.GetComponent<UISprite>();
		CreateSparkle();
	}
	
	protected void CreateSparkle()
	{
		_sparkleObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "SparklePrefab", gameObject, new Vector3(0f, 0f, 0f));
		_sparkleObj.SetActive(false);
		_sparkleScript = _sparkleObj.GetComponent<SparkleScript>();
	}	
	
	public void SetCharacterStateToNormal()
	{
		_characterSpriteScript.spriteName = "char_normal";
		// MakePixelPerfect resizes the widget to the pixel size of the sprite just chosen.
		_characterSpriteScript.MakePixelPerfect();
		_sparkleObj.SetActive(false);
	}
	
	public void SetCharacterStateToHappy(bool toothShineAnimation)
	{
		_characterSpriteScript.spriteName = "char_happy";
		_characterSpriteScript.MakePixelPerfect();
		
		if(toothShineAnimation)
		{
			_sparkleObj.SetActive(true);
			_sparkleObj.transform.localPosition = _sparkleHappyPosition;
			_sparkleScript.PlaySparkleAnimation();
		}
		else
		{
			_sparkleObj.SetActive(false);
		}

	}
}
