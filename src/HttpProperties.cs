using UnityEngine;
using System.Collections;

public class HttpProperties
{
	public const string HostName = "";
	/// <summary>
	/// 인터페이스에서 Url을 생성한다.
	/// </summary>
	/// <returns>The URL.</returns>
	/// <param name="apiName">API name.</param>
	public string CreateURL(string apiName)
	{
		return "http://" + apiName;
	}	
	
	#region Copy from iTween 2014/02/15 iTweenのHashtableを複製。(iTweenの依存度を減らしたいのでコピーした。)
	/// <summary>
	/// Hash.
	/// </summary>
	/// <returns>The hash.</returns>
	/// <param name="args">Arguments.</param>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length/2);
		if (args.Length %2 != 0) {
			Debug.LogError("Error: Hash requires an even number of arguments!");					
			return null;
		}
		else {
			for(int i = 0; i <args.Length-1; i+=2){
				hashTable.Add(args[i], args[i+1]);
			}
			return hashTable;
		}
	}
	#endregion
}
