// Stand-in for iTween 2.x: Hash, the tweens the game calls (MoveTo, ScaleTo/From, RotateTo/By/Add, ValueTo, ShakePosition) as iTween components, and Stop/StopByName/Count/Pause/Resume.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		spring,
		easeInQuad,
		easeOutQuad,
		easeOutQuart,
		easeOutQuint,
		easeInOutQuint,
		easeInSine,
		easeOutSine,
		easeInExpo,
		easeOutExpo,
		easeOutBounce
	}

	/// <summary>
	/// Only none and loop exist in this stub; iTween also has pingPong, so a "pingPong" looptype
	/// string makes the Enum.Parse call in ParseEnum throw here.
	/// </summary>
	public enum LoopType
	{
		none,
		loop
	}

	// What this tween does: type "move", "scale", "rotate", "value", "shake"; method "to", "from", "by", "add", "position".
	string _type;
	string _method;
	Hashtable _args;

	float _time;
	float _delay;
	EaseType _easeType;
	LoopType _loopType;
	bool _isLocal;
	bool _ignoreTimeScale;

	bool _tweenStarted;
	bool _looping;
	bool _tweenStopped;
	bool _tweenPaused;
	float _delayElapsed;
	float _elapsed;
	float _lastRealTime;

	Vector3 _from;
	Vector3 _to;
	Vector3 _applied;     // rotation already added (RotateBy / RotateAdd)
	float _value;         // current ValueTo value

	// ---------------- Hash and argument cleaning

	public static Hashtable Hash(params object[] args)
	{
		// An odd trailing argument is silently dropped in this stub, unlike iTween, which logs an
		// error that Hash needs an even number of arguments and returns null.
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	// Keys lower-cased; whole numbers (int, double) become floats.
	static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable clean = new Hashtable(args.Count);
		foreach (DictionaryEntry entry in args)
		{
			object value = entry.Value;
			if (value is int)
			{
				value = (float)(int)value;
			}
			else if (value is double)
			{
				value = (float)(double)value;
			}
			clean[entry.Key.ToString().ToLowerInvariant()] = value;
		}
		return clean;
	}

	// ---------------- tweens

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "to");
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "to");
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "from");
	}

	// "rotation" (Euler angles) or x/y/z; world rotation unless islocal.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "to");
	}

	// "amount" or x/y/z in full turns (1 = 360 degrees), added in local space.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "by");
	}

	// "amount" or x/y/z in degrees, added in local space.
	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "add");
	}

	// float "from" / "to"; onupdate receives the current value.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "value", "to");
	}

	// "amount" or x/y/z: random offsets around the start position, shrinking to nothing over the time.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, "shake", "position");
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.Configure(type, method, CleanArgs(args));
	}

	void Configure(string type, string method, Hashtable args)
	{
		_type = type;
		_method = method;
		_args = args;
		_time = args.Contains("time") ? (float)args["time"] : 1f;
		_delay = args.Contains("delay") ? (float)args["delay"] : 0f;
		_easeType = args.Contains("easetype") ? ParseEnum<EaseType>(args["easetype"]) : EaseType.easeOutExpo;
		_loopType = args.Contains("looptype") ? ParseEnum<LoopType>(args["looptype"]) : LoopType.none;
		_isLocal = args.Contains("islocal") && (bool)args["islocal"];
		_ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		_lastRealTime = Time.realtimeSinceStartup;
	}

	static T ParseEnum<T>(object value)
	{
		if (value is string)
		{
			return (T)Enum.Parse(typeof(T), (string)value, true);
		}
		return (T)value;
	}

	// ---------------- stop, count, pause, resume

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Dispose();
		}
	}

	// type: matched case-insensitively as a prefix of type+method ("MoveTo", "move", "RotateAdd", "ValueTo" ...).
	public static void Stop(GameObject target, string type)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween.IsOfType(type))
			{
				tween.Dispose();
			}
		}
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween._args != null && tween._args["name"] as string == name)
			{
				tween.Dispose();
			}
		}
	}

	public static int Count(GameObject target, string type)
	{
		int count = 0;
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (!tween._tweenStopped && tween.IsOfType(type))
			{
				count++;
			}
		}
		return count;
	}

	public static void Pause(GameObject target)
	{
		SetPaused(target, null, true);
	}

	public static void Pause(GameObject target, string type)
	{
		SetPaused(target, type, true);
	}

	public static void Resume(GameObject target)
	{
		SetPaused(target, null, false);
	}

	public static void Resume(GameObject target, string type)
	{
		SetPaused(target, type, false);
	}

	static void SetPaused(GameObject target, string type, bool paused)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (type == null || tween.IsOfType(type))
			{
				tween._tweenPaused = paused;
			}
		}
	}

	bool IsOfType(string type)
	{
		return _type != null && (_type + _method).StartsWith(type, StringComparison.OrdinalIgnoreCase);
	}

	void Dispose()
	{
		_tweenStopped = true;
		Destroy(this);
	}

	// ---------------- running

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float dt = _ignoreTimeScale ? now - _lastRealTime : Time.deltaTime;
		_lastRealTime = now;
		if (_tweenStopped || _tweenPaused || _type == null)
		{
			return;
		}
		if (!_tweenStarted)
		{
			_delayElapsed += dt;
			if (_delayElapsed < _delay)
			{
				return;
			}
			dt = _delayElapsed - _delay;
			TweenStart();
			if (_tweenStopped)
			{
				return;
			}
		}
		_elapsed += dt;
		if (_elapsed < _time)
		{
			float percentage = _elapsed / _time;
			Apply(_type == "shake" ? percentage : Ease(_easeType, percentage));
			CallBack("onupdate");
			return;
		}
		TweenComplete();
	}

	void TweenStart()
	{
		_tweenStarted = true;
		_elapsed = 0f;
		if (!_looping)
		{
			ConflictCheck();
			GenerateTargets();
			if (_args.Contains("speed"))
			{
				_time = Vector3.Distance(_from, _to) / (float)_args["speed"];
			}
		}
		CallBack("onstart");
	}

	// A new move/scale/rotate/shake stops the running ones of the same type and method on this object.
	void ConflictCheck()
	{
		// In this stub, every running tween with the same type and method is stopped. iTween
		// instead compares their arguments: when the running tween's arguments equal the new
		// one's, iTween disposes the new tween and keeps the running one.
		if (_type == "value")
		{
			return;
		}
		foreach (iTween tween in GetComponents<iTween>())
		{
			if (tween != this && !tween._tweenStopped && tween._tweenStarted && tween._type == _type && tween._method == _method)
			{
				tween.Dispose();
			}
		}
	}

	void GenerateTargets()
	{
		Transform t = transform;
		switch (_type)
		{
			case "move":
				_from = _isLocal ? t.localPosition : t.position;
				_to = VectorArg("position", _from);
				break;
			case "scale":
				if (_method == "from")
				{
					_to = t.localScale;
					_from = VectorArg("scale", _to);
					t.localScale = _from;
				}
				else
				{
					_from = t.localScale;
					_to = VectorArg("scale", _from);
				}
				break;
			case "rotate":
				if (_method == "to")
				{
					_from = _isLocal ? t.localEulerAngles : t.eulerAngles;
					Vector3 target = VectorArg("rotation", _from);
					_to = new Vector3(NearestAngle(_from.x, target.x), NearestAngle(_from.y, target.y), NearestAngle(_from.z, target.z));
				}
				else
				{
					_from = Vector3.zero;
					_to = VectorArg("amount", Vector3.zero);
					if (_method == "by")
					{
						_to = _to * 360f;
					}
					_applied = Vector3.zero;
				}
				break;
			case "value":
				_from = new Vector3((float)_args["from"], 0f, 0f);
				_to = new Vector3((float)_args["to"], 0f, 0f);
				_value = _from.x;
				break;
			case "shake":
				_from = _isLocal ? t.localPosition : t.position;
				_to = VectorArg("amount", Vector3.zero);
				break;
		}
	}

	// The full Vector3 under key if given, else the base with any of x / y / z given replaced.
	Vector3 VectorArg(string key, Vector3 baseValue)
	{
		if (_args.Contains(key))
		{
			return (Vector3)_args[key];
		}
		Vector3 v = baseValue;
		if (_args.Contains("x"))
		{
			v.x = (float)_args["x"];
		}
		if (_args.Contains("y"))
		{
			v.y = (float)_args["y"];
		}
		if (_args.Contains("z"))
		{
			v.z = (float)_args["z"];
		}
		return v;
	}

	// The angle equal to target (mod 360) that is nearest to from.
	static float NearestAngle(float from, float target)
	{
		float d = (target - from) % 360f;
		if (d > 180f)
		{
			d -= 360f;
		}
		else if (d < -180f)
		{
			d += 360f;
		}
		return from + d;
	}

	// Sets the tweened value at eased fraction f (0 = from, 1 = to).
	void Apply(float f)
	{
		Transform t = transform;
		Vector3 v = _from + (_to - _from) * f;
		switch (_type)
		{
			case "move":
				if (_isLocal)
				{
					t.localPosition = v;
				}
				else
				{
					t.position = v;
				}
				break;
			case "scale":
				t.localScale = v;
				break;
			case "rotate":
				if (_method == "to")
				{
					if (_isLocal)
					{
						t.localRotation = Quaternion.Euler(v);
					}
					else
					{
						t.rotation = Quaternion.Euler(v);
					}
				}
				else
				{
					t.Rotate(v - _applied, Space.Self);
					_applied = v;
				}
				break;
			case "value":
				_value = v.x;
				break;
			case "shake":
				float left = 1f - f;
				Vector3 offset = new Vector3(UnityEngine.Random.Range(-_to.x, _to.x) * left, UnityEngine.Random.Range(-_to.y, _to.y) * left, UnityEngine.Random.Range(-_to.z, _to.z) * left);
				if (f >= 1f)
				{
					offset = Vector3.zero;
				}
				if (_isLocal)
				{
					t.localPosition = _from + offset;
				}
				else
				{
					t.position = _from + offset;
				}
				break;
		}
	}

	void TweenComplete()
	{
		Apply(1f);
		if (_type == "value")
		{
			CallBack("onupdate");
		}
		if (_loopType == LoopType.none)
		{
			Dispose();
		}
		else
		{
			Apply(0f);
			_looping = true;
			_tweenStarted = false;
			_delayElapsed = 0f;
			_elapsed = 0f;
		}
		CallBack("oncomplete");
	}

	// onstart / onupdate / oncomplete: SendMessage to the +"target" object (default this one) with the +"params"
	// value (ValueTo's onupdate sends the current value).
	void CallBack(string kind)
	{
		string method = _args[kind] as string;
		if (method == null)
		{
			return;
		}
		GameObject target = gameObject;
		if (_args.Contains(kind + "target"))
		{
			target = (GameObject)_args[kind + "target"];
		}
		if (target == null)
		{
			return;
		}
		object param = _args[kind + "params"];
		if (kind == "onupdate" && _type == "value")
		{
			param = _value;
		}
		target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
	}

	// ---------------- easing: fraction of the way from start to end at time fraction t (0..1)

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			// This damped-cosine curve is not iTween's spring formula; both end at 1, but the
			// overshoot and settling differ, so intermediate positions will not match iTween.
			case EaseType.spring:
				// damped oscillation: overshoots, settles at 1
				return 1f - (float)(Math.Cos(t * Math.PI * 2.5) * Math.Exp(-6.0 * t));
			case EaseType.easeInQuad:
				return t * t;
			case EaseType.easeOutQuad:
				return 1f - (1f - t) * (1f - t);
			case EaseType.easeOutQuart:
				return 1f - (float)Math.Pow(1f - t, 4);
			case EaseType.easeOutQuint:
				return 1f - (float)Math.Pow(1f - t, 5);
			case EaseType.easeInOutQuint:
				return t < 0.5f ? 16f * (float)Math.Pow(t, 5) : 1f - (float)Math.Pow(2f - 2f * t, 5) / 2f;
			case EaseType.easeInSine:
				return 1f - (float)Math.Cos(t * Math.PI / 2);
			case EaseType.easeOutSine:
				return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.easeInExpo:
				// Returning exactly 0 at t = 0 differs from iTween's easeInExpo, whose formula
				// gives 2 to the power -10 there.
				return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
			case EaseType.easeOutExpo:
				return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			case EaseType.easeOutBounce:
				return Bounce(t);
			default:
				return t;
		}
	}

	static float Bounce(float t)
	{
		const float k = 7.5625f;
		if (t < 1f / 2.75f)
		{
			return k * t * t;
		}
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return k * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return k * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}
}
