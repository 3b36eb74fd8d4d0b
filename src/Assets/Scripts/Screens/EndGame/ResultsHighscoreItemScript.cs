/*
 * Displays one leaderboard row with rank, name, formatted score and a user image, and switches the
 * background sprite for the local player. Awake runs during Instantiate: it finds the child labels
 * and loads the image prefab, so the row is ready when its creator calls SetTheItemForData right
 * after instantiating it.
 */
using UnityEngine;

public class ResultsHighscoreItemScript : MonoBehaviour
{		
	protected Vector3 kUserImageScale = new Vector3(40, 40, 1);
	protected string kActiveUserSpriteName = "goldenBarBack";
	
	protected ELLERASocialScoreInfo _scoreInfo;
	
	protected GameObject _userImageObj;
	protected UISprite _backgroundSprite;
	protected UILabel _userNameLabel;
	protected UILabel _userRankLabel;
	protected UILabel _userScoreLabel;
	
	protected UserImageScript _userImageScript;
	
	protected Vector3 userImagePosition = new Vector3(30, 23, -5);
	
	private void Awake()
	{
		_backgroundSprite = transform.Find("BackgroundSprite").GetComponent<UISprite>();
		_userNameLabel = transform.Find("UserNameLabel").GetComponent<UILabel>();
		_userRankLabel = transform.Find("UserRankLabel").GetComponent<UILabel>();
		_userScoreLabel = transform.Find("UserScoreLabel").GetComponent<UILabel>();
		
		CreateUserImage();
	}
	
	protected void CreateUserImage()
	{
		_userImageObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "UserImagePrefab", gameObject, userImagePosition);
		
		_userImageScript = _userImageObj.GetComponent<UserImageScript>();
	}
	
	public void SetTheItemForData(ELLERASocialScoreInfo scoreInfo)
	{
		_scoreInfo = scoreInfo;
		
		_userNameLabel.text = _scoreInfo.displayName;
		
		// Rank text is the TextDefs prefix followed by the rank value.
		_userRankLabel.text = TextDefs.TXT_RESULTS_HIGHSCORE_RANK + _scoreInfo.rank;
		
		_userScoreLabel.text = _scoreInfo.formattedScore;
		
		// The profile image is shown scaled to 40 by 40 unless the profile is null or the image
		// height is 76; those rows use the default sprite.
		if(scoreInfo.socialProfile != null && scoreInfo.socialProfile.image.height != 76)
		{
			_userImageScript.SetImageFromTexture(scoreInfo.socialProfile.image, kUserImageScale.x, kUserImageScale.y);
		}
		else
		{
			_userImageScript.SetImageToDefaultSprite();
		}
	}
	
	public void SetAsActiveUser()
	{
		_backgroundSprite.spriteName = kActiveUserSpriteName;
	}
	
	protected void LoadAvatarFromURLComplete(Texture2D texture)
	{
		_userImageScript.SetImageFromTexture(texture, kUserImageScale.x, kUserImageScale.y);
	}
}
