/*
 * A data asset listing the game's sound files. Each entry holds a sound type, a lookup key, an
 * asset path and a playback volume, and the entries are read through Param.
 */
using System;
using UnityEngine;

/// <summary>
/// サウンドファイルを管理するリストクラスです.
/// </summary>
public class SoundList : DataClassBase
{
	/// <summary>
	/// サウンドの種類
	/// </summary>
	public enum SOUND_TYPE
	{
		BGM,
		SE,
		/// <summary>
		/// Marks the number of sound types and is not a sound type itself.
		/// </summary>
		MAX_NUM
	}
	
	/// <summary>
	/// サウンドファイルの詳細パラメータ.
	/// </summary>
	[Serializable]
	public class InnerClass
	{
		[SerializeField]
		private SOUND_TYPE m_SoundType;
		public SOUND_TYPE SoundType {
			get { return this.m_SoundType; }
			set { this.m_SoundType = value; }
		}
	
		[SerializeField]
		private string m_SoundKey = string.Empty;
		public string SoundKey {
			get { return this.m_SoundKey; }
			set { this.m_SoundKey = value; }
		}
	
		[SerializeField]
		private string m_AssetPath = string.Empty;
		public string AssetPath {
			get { return this.m_AssetPath; }
			set { this.m_AssetPath = value; }
		}
	
		/// <summary>
		/// Entries that set no volume play at full volume, 1.0.
		/// </summary>
		[SerializeField]
		private float m_Volume = 1.0f;
		public float Volume {
			get { return this.m_Volume; }
			set { this.m_Volume = value; }
		}
	}
	
	[SerializeField]
	private InnerClass[] m_Param;
	public InnerClass[] Param {
		get { return this.m_Param; }
	}
}
