using System.Collections;

public class CollectionUtils
{
	// key, value, key, value ... into a hashtable
	public static Hashtable ArgsToHashtable(object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);

		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}

		return table;
	}
}
