/*
 * Builds every wave pattern in code when the object is enabled and hands them out at random by
 * category. OnEnable fills the tutorial, bad, special, tiny and bomb lists plus five difficulty
 * tiers of good waves; each wave is a WaveInfo whose Items come from ItemSpawnInfo.GetNew calls,
 * many of them anchored to SpawnRect. SpawnRect turns the main camera's screen corners into a
 * world-space rectangle widened by five units on each side, computed on first read and then
 * cached, so a main camera must exist when the lists are built. Callers reach the shared object
 * through Instance, then ask for a good wave by XP level, a special or bomb wave by item type, or
 * a newly built mega-cube wave.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ScriptableObject holding all wave tables. Whatever the public lists held before OnEnable is
/// replaced, because every Populate method assigns a new list rather than adding to the old one.
/// </summary>
public class WaveDefs : ScriptableObject
{
	/// <summary>
	/// Five fixed waves built by PopulateTutorialWaves, kept in the order they are added; none of
	/// them goes through CreateMirroredWave.
	/// </summary>
	public List<WaveInfo> TutorialWaves;
	/// <summary>
	/// Three waves of BLACK_PEBBLE items, filled by PopulateBadWaves.
	/// </summary>
	public List<WaveInfo> BadWaves;
	/// <summary>
	/// Two one-item waves. GetSpecial overwrites the first item's type on every non-cherry request,
	/// so the SPECIAL_APPLE type they are built with is only the starting value.
	/// </summary>
	public List<WaveInfo> SpecialWaves;
	/// <summary>
	/// Six waves made only of ICECUBE_PLAIN_TINY items: four built directly and two returned by
	/// CreateMirroredWave.
	/// </summary>
	public List<WaveInfo> TinyWaves;
	/// <summary>
	/// Two waves that each start with a SPECIAL_CHERRY item; GetSpecial sends cherry requests here
	/// through GetBombWave.
	/// </summary>
	public List<WaveInfo> BombWaves;
	
	/// <summary>
	/// Five lists indexed by difficulty 0 to 4, filled in that order by PopulateGoodWaves.
	/// GetDifficultyLevelForXPLevel must only return indexes in this range, or the lookup in
	/// GetGoodWaveForXPLevel throws.
	/// </summary>
	private List<List<WaveInfo>> _goodWavesByDifficulty;

	/// <summary>
	/// Backing field for Instance; it is static, so every caller shares one object.
	/// </summary>
	private static WaveDefs _instance = null;
	/// <summary>
	/// Lazily created shared object. It never loads an asset from disk; it creates a new in-memory
	/// instance the first time it is read.
	/// </summary>
	public static WaveDefs Instance
	{
		get
		{
			// Uses Unity's object truth test, so an instance that has been destroyed also counts
			// as missing and a new one is created.
			if (!_instance) {
				// Unity runs OnEnable during CreateInstance, so all the Populate methods, and the
				// first SpawnRect read, happen inside this call and need Camera.main to be
				// available.
				_instance = ScriptableObject.CreateInstance<WaveDefs>();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Margin in world units added on every side of the camera view, so SpawnRect reaches 5 units
	/// past each screen edge.
	/// </summary>
	private float _spawnOffset = 5f;
	/// <summary>
	/// A zero width marks the rectangle as not yet computed; a default Rect has width 0.
	/// </summary>
	private Rect _spawnRect = new Rect();
	/// <summary>
	/// World-space area slightly larger than the visible screen; the wave builders use its edges as
	/// ISI.X and ISI.Y values. It is computed once per instance from Camera.main and is not
	/// refreshed if the screen size changes later.
	/// </summary>
	public Rect SpawnRect
	{
		get
		{
			// Recomputes only while the cached width is still zero, so every read after the first
			// returns the stored rectangle.
			if (_spawnRect.width == 0) {
				// The bottom-left pixel (the screen origin) and the top-right pixel are converted
				// to world space to get the corners of the view.
				Vector3 min = Camera.main.ScreenToWorldPoint(Vector3.zero);
				Vector3 max = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
				// Built from the bottom-left corner, with width and height taken as the
				// differences between the two corners.
				_spawnRect = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
				_spawnRect.width += _spawnOffset * 2;
				_spawnRect.height += _spawnOffset * 2;
				// Growing width and height leaves x and y unchanged, which moves the center right
				// and up by the offset; shifting the center back spreads the growth evenly on both
				// sides. Example: corners (-10,-15) and (10,15) give x -10, y -15 and size 20x30.
				// Growth gives 30x40 with its center at (5,5), and after the shift the rect spans
				// x -15..15 and y -20..20.
				_spawnRect.center -= new Vector2(_spawnOffset, _spawnOffset);
			}
			return _spawnRect;
		}
	}
	
 	/// <summary>
 	/// Runs when Instance creates the object. It rebuilds every list from scratch, and the
 	/// builders' first read of SpawnRect is what computes that rectangle.
 	/// </summary>
 	void OnEnable()
	{
		PopulateTutorialWaves();
		// Good waves go into the private per-difficulty lists rather than a public field, and can
		// only be reached through GetGoodWaveForXPLevel.
		PopulateGoodWaves();
		PopulateBadWaves();
		PopulateSpecialWaves();
		PopulateTinyWaves();
		PopulateBombWaves();
	}
	
	/// <summary>
	/// Maps an XP level to a set of allowed difficulty indexes and returns one of them with equal
	/// chance. Only levels 1 and 2 can yield difficulty 0. Difficulty 4 is possible only for level
	/// 9 and above or for any value outside 1 to 8, including zero and negatives.
	/// </summary>
	protected int GetDifficultyLevelForXPLevel(int xpLevel)
	{
		// The candidate list is rebuilt on each call and never holds duplicates, so every
		// candidate has the same weight.
		List<int> indexes = new List<int>();
		
		switch (xpLevel) {
		case 1:
			indexes.Add(0);
			break;
		case 2:
			indexes.Add(0);
			indexes.Add(1);
			break;
		case 3:
			indexes.Add(1);
			break;
		case 4:
		case 5:
			indexes.Add(1);
			indexes.Add(2);
			break;
		case 6:
		case 7:
		case 8:
			indexes.Add(1);
			indexes.Add(2);
			indexes.Add(3);
			break;
		// Covers level 9 and up, as well as zero, negative values and any other level not listed
		// above.
		default:
			indexes.Add(1);
			indexes.Add(2);
			indexes.Add(3);
			indexes.Add(4);
			break;
		}
		
		// Unity's integer Random.Range excludes the max. For level 2 the draw is 0 or 1, giving
		// difficulty 0 or 1 at 50% each; for level 7 it is 0, 1 or 2, giving difficulty 1, 2 or 3.
		return indexes[Random.Range(0, indexes.Count)];
	}
	
	/// <summary>
	/// Makes two uniform random choices: first a difficulty tier from the XP level, then a wave
	/// within that tier. Every tier holds at least six entries, so the inner draw never meets an
	/// empty list.
	/// </summary>
	public WaveInfo GetGoodWaveForXPLevel(int xpLevel)
	{
		int diff = GetDifficultyLevelForXPLevel(xpLevel);
		// diff is always 0 to 4, matching the five tiers added by PopulateGoodWaves.
		List<WaveInfo> list = _goodWavesByDifficulty[diff];
		WaveInfo w = list[Random.Range(0, list.Count)];
		// Returns the result of Copy on the chosen entry rather than the entry stored in
		// _goodWavesByDifficulty. GetSpecial and GetBombWave, by contrast, hand back list entries
		// directly.
		return w.Copy();
	}
	
	/// <summary>
	/// Chooses a wave for a special item type. SPECIAL_CHERRY is the only type sent to the bomb
	/// waves. Any other type takes a random special wave and writes the requested type onto its
	/// first item.
	/// </summary>
	public WaveInfo GetSpecial(GameDefs.eItemType itemType)
	{
		if (itemType == GameDefs.eItemType.SPECIAL_CHERRY) {
			return GetBombWave();
		} else {
			// Uniform choice between the two special waves, 50% each.
			int index = Random.Range(0, SpecialWaves.Count);
			WaveInfo w = SpecialWaves[index];
			// This writes into the stored wave in SpecialWaves, so the type stays on that list
			// entry until a later call overwrites it. Both special waves have exactly one item, so
			// index 0 exists.
			w.Items[0].ItemType = itemType;
			return w;
		}
	}
	
	/// <summary>
	/// Builds a new one-item wave on every call instead of keeping it in a list. The single
	/// ICECUBE_MEGA item sets ISI.rV, ISI.rA and ISI.rD to 0, so repeated calls produce identical
	/// settings.
	/// </summary>
	public WaveInfo GetMegaCubeWave()
	{
		WaveInfo w = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		// The value passed for ISI.Y is SpawnRect.yMin minus 5. Since yMin already lies 5 units
		// below the screen's bottom edge, this value is 10 units below that edge in world space.
		w.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, 0f,
				ISI.Y, SpawnRect.yMin - 5f,
				ISI.V, 70f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0f,
				ISI.D, 0.8f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_MEGA)
		};
		return w;
	}
	
	/// <summary>
	/// Uniform pick from BombWaves; with the two waves built in PopulateBombWaves, each has a 50%
	/// chance. If the list were empty, Random.Range(0, 0) would return 0 and the indexing would
	/// throw.
	/// </summary>
	protected WaveInfo GetBombWave()
	{
		int index = Random.Range(0, BombWaves.Count);
		return BombWaves[index];
	}
	
	/// <summary>
	/// Five waves built in a fixed order. Every item in them sets ISI.rV, ISI.rA and ISI.rD to 0.
	/// </summary>
	protected void PopulateTutorialWaves()
	{
		TutorialWaves = new List<WaveInfo>();
		
		WaveInfo wave;
		
		// The first three entries each hold one ICECUBE_PLAIN_LARGE item starting at
		// SpawnRect.yMin. The second and third differ only in X, -10 against 10.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 0f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
		};
		TutorialWaves.Add(wave);
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 62f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0f,
				ISI.D, 0.5f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
		};
		TutorialWaves.Add(wave);
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 62f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0f,
				ISI.D, 0.5f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
		};
		TutorialWaves.Add(wave);
		
		// The fourth entry has two medium items at X -10 and 10; their ISI.A values of 83 and 97
		// sit 7 either side of 90.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 62f, ISI.rV, 0f,
				ISI.A, 83f, ISI.rA, 0f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 62f, ISI.rV, 0f,
				ISI.A, 97f, ISI.rA, 0f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		TutorialWaves.Add(wave);
		
		// The fifth entry starts all three items at SpawnRect.xMin, in large, medium, small order,
		// with ISI.Y 0, -8 and -16 and ISI.D 1.54, 1.47 and 1.4. ISI.D falls by 0.07 each time
		// ISI.Y falls by 8.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, 0f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 60f, ISI.rA, 0f,
				ISI.D, 1.54f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -8f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 60f, ISI.rA, 0f,
				ISI.D, 1.47f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -16f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 60f, ISI.rA, 0f,
				ISI.D, 1.4f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
		};
		TutorialWaves.Add(wave);
	}
	
	/// <summary>
	/// Fills the tiers in index order, so a list's position equals the difficulty number that
	/// GetDifficultyLevelForXPLevel returns. Reordering these calls changes which waves each XP
	/// level can draw.
	/// </summary>
	protected void PopulateGoodWaves()
	{
		// A new outer list on each call, so a second OnEnable does not append a second set of
		// tiers.
		_goodWavesByDifficulty = new List<List<WaveInfo>>();
		_goodWavesByDifficulty.Add(GetGoodWavesDiff0());
		_goodWavesByDifficulty.Add(GetGoodWavesDiff1());
		_goodWavesByDifficulty.Add(GetGoodWavesDiff2());
		_goodWavesByDifficulty.Add(GetGoodWavesDiff3());
		_goodWavesByDifficulty.Add(GetGoodWavesDiff4());
	}
	
	/// <summary>
	/// Difficulty 0 tier: seven entries, using only ICECUBE_PLAIN_LARGE and ICECUBE_PLAIN_MEDIUM
	/// items, all starting at SpawnRect.yMin. It is drawn only at XP levels 1 and 2.
	/// </summary>
	protected List<WaveInfo> GetGoodWavesDiff0()
	{
		List<WaveInfo> waves = new List<WaveInfo>();
		
		WaveInfo wave;
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 87f, ISI.rA, 3f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 93f, ISI.rA, 3f,
				ISI.D, 1.25f, ISI.rD, 0.25f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
		};
		waves.Add(wave);
		// Each CreateMirroredWave call adds a second list entry, returned for the wave just added,
		// so this pattern takes two of the tier's slots in the uniform draw.
		waves.Add(wave.CreateMirroredWave());
		
		// Added once, with no CreateMirroredWave call. Its items pair X -10 and 10 with ISI.A 82
		// and 98, values the same distance either side of 90.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 1f,
				ISI.D, 0f, ISI.rD, 0.5f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 1f,
				ISI.D, 0f, ISI.rD, 0.5f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
		};
		waves.Add(wave);
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 80f, ISI.rA, 2f,
				ISI.D, 0f, ISI.rD, 0.1f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 96f, ISI.rA, 2f,
				ISI.D, 0.8f, ISI.rD, 0.1f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		// This entry and the next both open with a large item at X 0 and ISI.A 90 with ISI.rA 0.
		// Each is followed by two medium items at X -8 and 8, at ISI.D 1 here and 1.5 in the next
		// wave.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, 0f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 67f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 0f,
				ISI.D, 1f, ISI.rD, 0.25f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 0f,
				ISI.D, 1f, ISI.rD, 0.25f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		waves.Add(wave);
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, 0f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 67f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 63f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 1.5f,
				ISI.D, 1.5f, ISI.rD, 0.25f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 63f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 1.5f,
				ISI.D, 1.5f, ISI.rD, 0.25f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		waves.Add(wave);
		
		return waves;
	}
	
	/// <summary>
	/// Difficulty 1 tier: eleven entries, the largest tier, mixing waves from the bottom edge with
	/// waves from SpawnRect.xMin and SpawnRect.xMax. Every XP level other than 1 can draw it.
	/// </summary>
	protected List<WaveInfo> GetGoodWavesDiff1()
	{
		List<WaveInfo> waves = new List<WaveInfo>();
		
		WaveInfo wave;
		
		// Four items with ISI.D of 0 for the first, 0.8 for the middle two and 1.6 for the last.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, 9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 70f, ISI.rA, 0.5f,
				ISI.D, 0.8f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, -9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.8f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 110f, ISI.rA, 0.5f,
				ISI.D, 1.6f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		// Added once: two medium items at ISI.D 0, then two large items at ISI.D 1. Both pairs use
		// X -10 and 10 with ISI.A 82 and 98.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 0.5f,
				ISI.D, 1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 0.5f,
				ISI.D, 1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
		};
		waves.Add(wave);
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -11f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 11f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		// All three items start at SpawnRect.xMin with ISI.Y -14, -7 and 0 and ISI.D 0, 0.05 and
		// 0.1. The same definition is written out again as the first wave of GetGoodWavesDiff2,
		// and with small items in GetGoodWavesDiff3, so editing one leaves the others unchanged.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -14f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 0f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -7f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 0f,
				ISI.D, 0.05f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, 0f,
				ISI.V, 44f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 0f,
				ISI.D, 0.1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		// All three items start at SpawnRect.xMax with ISI.A 120 or 125 and ISI.rA 4.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -9f,
				ISI.V, 45f, ISI.rV, 0f,
				ISI.A, 120f, ISI.rA, 4f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -14f,
				ISI.V, 44f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 4f,
				ISI.D, 1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -5f,
				ISI.V, 44f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 4f,
				ISI.D, 1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		// Mixed sizes: a small item at ISI.D 0 and a medium one at 0.8, each with ISI.rD 0.2.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 80f, ISI.rA, 2f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 2f,
				ISI.D, 0.8f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		return waves;
	}
	
	/// <summary>
	/// Difficulty 2 tier: six entries. It contains the first wave with six items and the first wave
	/// that uses both SpawnRect.xMin and SpawnRect.xMax in one wave. It can be drawn at every XP
	/// level except 1 to 3.
	/// </summary>
	protected List<WaveInfo> GetGoodWavesDiff2()
	{
		List<WaveInfo> waves = new List<WaveInfo>();
		
		WaveInfo wave;
		
		// The same three-item definition as the fourth wave of GetGoodWavesDiff1, so this pattern
		// can come from either tier.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -14f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 0f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -7f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 0f,
				ISI.D, 0.05f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, 0f,
				ISI.V, 44f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 0f,
				ISI.D, 0.1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		// Added once: a medium pair at ISI.D 0, then a small pair at 0.75.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 0.5f,
				ISI.D, 0.75f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 0.5f,
				ISI.D, 0.75f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
		};
		waves.Add(wave);
		
		// Two large items from SpawnRect.xMin at ISI.D 0 and 0.06, then two small items from
		// SpawnRect.xMax at 0.28 and 0.38. GetGoodWavesDiff3 repeats this wave with the large
		// items made medium.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -14f,
				ISI.V, 43f, ISI.rV, 0f,
				ISI.A, 60f, ISI.rA, 2f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -4f,
				ISI.V, 43f, ISI.rV, 0f,
				ISI.A, 60f, ISI.rA, 2f,
				ISI.D, 0.06f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -9f,
				ISI.V, 44f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 2f,
				ISI.D, 0.28f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, 1f,
				ISI.V, 44f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 2f,
				ISI.D, 0.38f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		// Added once. Six items in three pairs at X ±8, ±10 and ±12, with ISI.D 0, 0.75 and 1.5,
		// stepping from large to medium to small while ISI.V rises from 55 to 60 to 65.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 55f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 55f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 0.5f,
				ISI.D, 0.75f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 0.5f,
				ISI.D, 0.75f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, -12f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 0.5f,
				ISI.D, 1.5f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, 12f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 0.5f,
				ISI.D, 1.5f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
		};
		waves.Add(wave);
		
		return waves;
	}
	
	/// <summary>
	/// Difficulty 3 tier: eight entries, each wave followed by its CreateMirroredWave result. It is
	/// drawn only at XP levels 6 and up, or at values outside 1 to 8.
	/// </summary>
	protected List<WaveInfo> GetGoodWavesDiff3()
	{
		List<WaveInfo> waves = new List<WaveInfo>();
		
		WaveInfo wave;
		
		// Small-item version of the three-item SpawnRect.xMin wave used in the two lower tiers.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -14f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 0f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -7f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 0f,
				ISI.D, 0.05f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, 0f,
				ISI.V, 44f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 0f,
				ISI.D, 0.1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		// The first wave in this class with a non-zero ISI.rV: all three items have ISI.rV 1 and
		// ISI.rD 0.2. X goes -10, -6, -3 and ISI.V goes 62, 58, 54 as size drops from large to
		// small.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 62f, ISI.rV, 1f,
				ISI.A, 90f, ISI.rA, 1f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_LARGE),
			ItemSpawnInfo.GetNew(
				ISI.X, -6f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 58f, ISI.rV, 1f,
				ISI.A, 90f, ISI.rA, 2.5f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, -3f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 54f, ISI.rV, 1f,
				ISI.A, 90f, ISI.rA, 2.5f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -14f,
				ISI.V, 43f, ISI.rV, 0f,
				ISI.A, 60f, ISI.rA, 2f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -4f,
				ISI.V, 43f, ISI.rV, 0f,
				ISI.A, 60f, ISI.rA, 2f,
				ISI.D, 0.06f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -9f,
				ISI.V, 44f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 2f,
				ISI.D, 0.28f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, 1f,
				ISI.V, 44f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 2f,
				ISI.D, 0.38f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		// Its four items match the first four of the last wave in GetGoodWavesDiff4. That wave
		// adds ISI.rD 0.1 to the SpawnRect.xMin pair and four more items after them.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -4f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 1f,
				ISI.A, 86f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 4f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 1f,
				ISI.A, 93f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -6f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 1f,
				ISI.D, 1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, 1f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 1f,
				ISI.D, 1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		return waves;
	}
	
	/// <summary>
	/// Difficulty 4 tier: six entries. It is reached only from the default branch of
	/// GetDifficultyLevelForXPLevel, that is level 9 and up or values outside 1 to 8, with a 25%
	/// chance there.
	/// </summary>
	protected List<WaveInfo> GetGoodWavesDiff4()
	{
		List<WaveInfo> waves = new List<WaveInfo>();
		
		WaveInfo wave;
		
		// The only wave in this class whose items start at SpawnRect.yMax. ISI.A 320 and 220 lie
		// 50 either side of 270, and ISI.rA 10 is the largest ISI.rA value anywhere here. Added
		// once.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -15f,
				ISI.Y, SpawnRect.yMax,
				ISI.V, 25f, ISI.rV, 0f,
				ISI.A, 320f, ISI.rA, 10f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 15f,
				ISI.Y, SpawnRect.yMax,
				ISI.V, 25f, ISI.rV, 0f,
				ISI.A, 220f, ISI.rA, 10f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		waves.Add(wave);
		
		// Alternates sides: items from SpawnRect.xMax at ISI.D 0 and 2, and from SpawnRect.xMin at
		// 0.5 and 1.5, all with ISI.rA 4.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -6f,
				ISI.V, 43f, ISI.rV, 0f,
				ISI.A, 120f, ISI.rA, 4f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -10f,
				ISI.V, 43f, ISI.rV, 0f,
				ISI.A, 60f, ISI.rA, 4f,
				ISI.D, 0.5f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -13f,
				ISI.V, 43f, ISI.rV, 0f,
				ISI.A, 60f, ISI.rA, 4f,
				ISI.D, 1.5f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -9f,
				ISI.V, 43f, ISI.rV, 0f,
				ISI.A, 120f, ISI.rA, 4f,
				ISI.D, 2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		// Added once. Two items start from opposite side edges at ISI.Y 10 with ISI.A -10 and 190,
		// which sum to 180; only the second has a non-zero ISI.rD, 0.6.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, 10f,
				ISI.V, 25f, ISI.rV, 2f,
				ISI.A, -10f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, 10f,
				ISI.V, 25f, ISI.rV, 2f,
				ISI.A, 190f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0.6f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		waves.Add(wave);
		
		// The longest good wave: eight items in four pairs at ISI.D 0, 1, 2.1 and 2.8. The first
		// two pairs repeat the GetGoodWavesDiff3 wave noted above.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -4f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 1f,
				ISI.A, 86f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 4f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 1f,
				ISI.A, 93f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -6f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 1f,
				ISI.D, 1f, ISI.rD, 0.1f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, 1f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 54f, ISI.rA, 1f,
				ISI.D, 1f, ISI.rD, 0.1f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, -4f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 1f,
				ISI.A, 86f, ISI.rA, 0.5f,
				ISI.D, 2.1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, 4f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 1f,
				ISI.A, 93f, ISI.rA, 0.5f,
				ISI.D, 2.1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -6f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 135f, ISI.rA, 1f,
				ISI.D, 2.8f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, 1f,
				ISI.V, 42f, ISI.rV, 0f,
				ISI.A, 135f, ISI.rA, 1f,
				ISI.D, 2.8f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		waves.Add(wave);
		waves.Add(wave.CreateMirroredWave());
		
		return waves;
	}
	
	/// <summary>
	/// Three BLACK_PEBBLE waves: one item from X -15, one from X 15, and a pair at X -10 and 10
	/// with ISI.D 0 and 0.8. All items use ISI.rA 2 and ISI.rD 0.2, and none goes through
	/// CreateMirroredWave.
	/// </summary>
	protected void PopulateBadWaves()
	{
		BadWaves = new List<WaveInfo>();
		
		WaveInfo wave;
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -15f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 76f, ISI.rA, 2f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.BLACK_PEBBLE)
		};
		BadWaves.Add(wave);
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, 15f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 104f, ISI.rA, 2f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.BLACK_PEBBLE)
		};
		BadWaves.Add(wave);
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 2f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.BLACK_PEBBLE),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 98f, ISI.rA, 2f,
				ISI.D, 0.8f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.BLACK_PEBBLE)
		};
		BadWaves.Add(wave);
	}
	
	/// <summary>
	/// Two one-item waves: one from SpawnRect.xMax at ISI.Y -2, and one from X -10 at
	/// SpawnRect.yMin. GetSpecial replaces their SPECIAL_APPLE type when they are used, and it
	/// relies on each having an item at index 0.
	/// </summary>
	protected void PopulateSpecialWaves()
	{
		SpecialWaves = new List<WaveInfo>();
		
		WaveInfo wave;
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -2f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 4f,
				ISI.D, 0.15f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.SPECIAL_APPLE)
		};
		SpecialWaves.Add(wave);
		
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 82f, ISI.rA, 2f,
				ISI.D, 0f, ISI.rD, 0.2f,
				ISI.T, GameDefs.eItemType.SPECIAL_APPLE)
		};
		SpecialWaves.Add(wave);
	}
	
	/// <summary>
	/// Six waves of ICECUBE_PLAIN_TINY items only, with twelve to fourteen items each. Within each
	/// group of items, ISI.D steps by a fixed amount.
	/// </summary>
	protected void PopulateTinyWaves()
	{
		TinyWaves = new List<WaveInfo>();
		
		WaveInfo wave;
		
		// Twelve items: six at X -9 with ISI.D from 0 to 0.5 in steps of 0.1, then six at X 9 with
		// ISI.D between 0.9 and 1.4.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.3f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.4f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.5f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.9f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1.1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1.1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1.2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1.3f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 65f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1.4f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY)
		};
		TinyWaves.Add(wave);
		TinyWaves.Add(wave.CreateMirroredWave());
		
		// Fourteen items with X moving outward one unit per step: -5 to -11 at ISI.D 0 to 0.6,
		// then 5 to 11 at ISI.D 1 to 1.6.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -5f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -6f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -7f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.3f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.4f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.5f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -11f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 0.6f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 5f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 6f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1.1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 7f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1.2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1.3f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 9f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1.4f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 10f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1.5f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 11f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0.5f,
				ISI.D, 1.6f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY)
		};
		TinyWaves.Add(wave);
		TinyWaves.Add(wave.CreateMirroredWave());
		
		// Added once. Fourteen items in two columns, at X -8 with ISI.A 80 and at X 8 with ISI.A
		// 100. Each column steps ISI.D from 0 to 1.2 by 0.2, so both share the same seven ISI.D
		// values.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 80f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 80f, ISI.rA, 0.5f,
				ISI.D, 0.2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 80f, ISI.rA, 0.5f,
				ISI.D, 0.4f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 80f, ISI.rA, 0.5f,
				ISI.D, 0.6f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 80f, ISI.rA, 0.5f,
				ISI.D, 0.8f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 80f, ISI.rA, 0.5f,
				ISI.D, 1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 80f, ISI.rA, 0.5f,
				ISI.D, 1.2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 100f, ISI.rA, 0.5f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 100f, ISI.rA, 0.5f,
				ISI.D, 0.2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 100f, ISI.rA, 0.5f,
				ISI.D, 0.4f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 100f, ISI.rA, 0.5f,
				ISI.D, 0.6f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 100f, ISI.rA, 0.5f,
				ISI.D, 0.8f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 100f, ISI.rA, 0.5f,
				ISI.D, 1f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 100f, ISI.rA, 0.5f,
				ISI.D, 1.2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY)
		};
		TinyWaves.Add(wave);
		
		// Added once. Seven items from each side edge, with ISI.Y going from 2 down to -22 in
		// steps of 4. ISI.D falls by 0.05 per step, from 0.6 to 0.3, so the lower items have the
		// smaller ISI.D.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, 2f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 55f, ISI.rA, 0.5f,
				ISI.D, 0.6f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -2f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 55f, ISI.rA, 0.5f,
				ISI.D, 0.55f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -6f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 55f, ISI.rA, 0.5f,
				ISI.D, 0.5f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -10f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 55f, ISI.rA, 0.5f,
				ISI.D, 0.45f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -14f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 55f, ISI.rA, 0.5f,
				ISI.D, 0.4f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -18f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 55f, ISI.rA, 0.5f,
				ISI.D, 0.35f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -22f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 55f, ISI.rA, 0.5f,
				ISI.D, 0.3f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, 2f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 0.5f,
				ISI.D, 0.6f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -2f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 0.5f,
				ISI.D, 0.55f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -6f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 0.5f,
				ISI.D, 0.5f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -10f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 0.5f,
				ISI.D, 0.45f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -14f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 0.5f,
				ISI.D, 0.4f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -18f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 0.5f,
				ISI.D, 0.35f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMax,
				ISI.Y, -22f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 125f, ISI.rA, 0.5f,
				ISI.D, 0.3f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_TINY)
		};
		TinyWaves.Add(wave);
	}
	
	/// <summary>
	/// Two waves that each begin with a SPECIAL_CHERRY item at ISI.D 0, followed by four ice cubes
	/// with larger ISI.D values. GetBombWave returns these stored entries.
	/// </summary>
	protected void PopulateBombWaves()
	{
		BombWaves = new List<WaveInfo>();
		
		WaveInfo wave;
		
		// Cherry from X -8, then a medium pair at ISI.D 0.7. Last comes a small pair at X -15 and
		// 15 with ISI.D 1.2 and ISI.A 74 and 106, which are 16 either side of 90.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 63f, ISI.rV, 0f,
				ISI.A, 84f, ISI.rA, 0f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.SPECIAL_CHERRY),
			ItemSpawnInfo.GetNew(
				ISI.X, -8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 58f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0f,
				ISI.D, 0.7f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 58f, ISI.rV, 0f,
				ISI.A, 90f, ISI.rA, 0f,
				ISI.D, 0.7f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM),
			ItemSpawnInfo.GetNew(
				ISI.X, 15f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 106f, ISI.rA, 0f,
				ISI.D, 1.2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, -15f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 60f, ISI.rV, 0f,
				ISI.A, 74f, ISI.rA, 0f,
				ISI.D, 1.2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
		};
		BombWaves.Add(wave);
		
		// Cherry from X 8, then four items from SpawnRect.xMin. Their ISI.D drops from 1.35 to 1.2
		// as ISI.Y rises from -14 to 3, and the last of them is medium.
		wave = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
		wave.Items = new ItemSpawnInfo[] {
			ItemSpawnInfo.GetNew(
				ISI.X, 8f,
				ISI.Y, SpawnRect.yMin,
				ISI.V, 63f, ISI.rV, 0f,
				ISI.A, 92f, ISI.rA, 0f,
				ISI.D, 0f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.SPECIAL_CHERRY),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -14f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 55f, ISI.rA, 4f,
				ISI.D, 1.35f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -9f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 55f, ISI.rA, 4f,
				ISI.D, 1.3f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, -1f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 55f, ISI.rA, 4f,
				ISI.D, 1.25f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL),
			ItemSpawnInfo.GetNew(
				ISI.X, SpawnRect.xMin,
				ISI.Y, 3f,
				ISI.V, 40f, ISI.rV, 0f,
				ISI.A, 55f, ISI.rA, 4f,
				ISI.D, 1.2f, ISI.rD, 0f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
		};
		BombWaves.Add(wave);
	}
}
