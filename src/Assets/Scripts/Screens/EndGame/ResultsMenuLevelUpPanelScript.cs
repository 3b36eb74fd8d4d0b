/*
 * Fills the level-up panel on the results screen. Awake loads a coin bar and a spinning glow under
 * this object and caches five child labels by name, so SetLevelNumberTo works only after Awake has
 * run. SetLevelNumberTo writes the level number and a two-line description that ends with the
 * number of levels until the next score bonus. For coin or score-bonus rewards, it shows one of
 * the coin bar or the score-bonus label and hides the other.
 */
using UnityEngine;

public class ResultsMenuLevelUpPanelScript : MonoBehaviour
{
    protected GameObject _coinBarObj;
    protected GameObject _spinningGlowObj;
    protected CurrencyBarScript _coinBarScript;
    protected SpinningGlowScript _spinningGlowScript;
    protected UILabel _levelUpNumberLabel;
    protected UILabel _rewardLabel;
    protected UILabel _scoreBonusLabel;
    protected UILabel _descriptionLabel;
    protected UILabel _descriptionShadowLabel;

    /// <summary>
    /// Offsets handed to LoadResourceToAnchor: the coin bar is placed 60 units lower on y and the
    /// glow 56 units higher.
    /// </summary>
    protected Vector3 _coinBarPos = new Vector3(0f, -60f, 0f);
    protected Vector3 _spinningGlowPos = new Vector3(0f, 56f, 0f);
    protected Vector3 _spinningGlowScale = new Vector3(1f, 1f, 1f);

    public ResultsMenuLevelUpPanelScript()
    {

    }

    private void Awake()
    {
        CreateCoinBar();
        CreateSpinningGlow();

        // Each child must exist under these exact names, because Find returns null for a missing
        // child and GetComponent would then throw.
        _levelUpNumberLabel = transform.Find("LevelUpNumberLabel").GetComponent<UILabel>();
        _rewardLabel = transform.Find("LevelUpRewardTitleLabel").GetComponent<UILabel>();
        _scoreBonusLabel = transform.Find("LevelUpScoreBonusLabel").GetComponent<UILabel>();
        _descriptionLabel = transform.Find("LevelUpDescriptionLabel").GetComponent<UILabel>();
        _descriptionShadowLabel = transform.Find("LevelUpDescriptionShadowLabel").GetComponent<UILabel>();
    }

    private void CreateCoinBar()
    {
        _coinBarObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "CoinBarPrefab", this.gameObject, _coinBarPos);
        _coinBarScript = _coinBarObj.GetComponent<CurrencyBarScript>();
    }

    private void CreateSpinningGlow()
    {
        _spinningGlowObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "SpinningGlowPrefab", this.gameObject, _spinningGlowPos);
        _spinningGlowObj.transform.localScale = _spinningGlowScale;
        _spinningGlowScript = _spinningGlowObj.GetComponent<SpinningGlowScript>();
    }

    public void SetLevelNumberTo(int levelNum)
    {
        _levelUpNumberLabel.text = levelNum.ToString();
        _rewardLabel.text = TextDefs.TXT_REWARD;
        PlayerDefs.Reward reward = PlayerDefs.GetRewardForLevel(levelNum);

        int levelsUntilNextScoreBonus = PlayerDefs.HowManyLevelsUntilNextScoreBonusReward(levelNum);
        string nextScoreBonusText;
        // This check runs first, so level 2 gets the first-time text even when
        // levelsUntilNextScoreBonus is 1.
        if (levelNum == 2)
        {
            // Edge case text for reward when they first level up to level 2.
            nextScoreBonusText = string.Format(TextDefs.TXT_NEXT_SCORE_BONUS_1ST_TIME, levelsUntilNextScoreBonus);
        }
        else if (levelsUntilNextScoreBonus == 1)
        {
            // The count picks the wording: 1 uses the single text, while 3 would fall through to
            // the plural text.
            nextScoreBonusText = string.Format(TextDefs.TXT_NEXT_SCORE_BONUS_SINGLE, levelsUntilNextScoreBonus);
        }
        else
        {
            nextScoreBonusText = string.Format(TextDefs.TXT_NEXT_SCORE_BONUS_PLURAL, levelsUntilNextScoreBonus);
        }
        _descriptionLabel.text = TextDefs.TXT_LEVEL_UP_DESCRIPTION + "\n" + nextScoreBonusText;
        // The shadow label copies the finished description so both labels show the same text.
        _descriptionShadowLabel.text = _descriptionLabel.text;

        // Any other reward type leaves the coin bar and the bonus label visible or hidden as they
        // were before.
        if (reward.type == PlayerDefs.eRewardType.REWARD_COINS)
        {
            _coinBarScript.SetCurrencyAmount(reward.val);
            _coinBarObj.SetActive(true);
            _scoreBonusLabel.gameObject.SetActive(false);
        }
        else if (reward.type == PlayerDefs.eRewardType.REWARD_SCORE_BONUS)
        {
            // The shown total adds reward.val to GetPlayerPercentScoreBonus(), so 10 and 5 display
            // 15.
            int percentBonus = PlayerDefs.GetPlayerPercentScoreBonus() + reward.val;
            _scoreBonusLabel.text = string.Format(TextDefs.TXT_REWARD_SCORE_BONUS, percentBonus);
            _coinBarObj.SetActive(false);
            _scoreBonusLabel.gameObject.SetActive(true);
        }
    }
}
