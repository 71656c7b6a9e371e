using UnityEngine;

namespace tk2dRuntime
{
	/// <summary>
	/// Force build interface. When your ISpriteCollectionEditor implements this, <seealso cref="tk2dSpriteCollectionData.ForceBuild"/> will call this.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Does this ISpriteCollectionEditor talk to this SpriteCollection?
		/// </summary>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);

		/// <summary>
		/// This will get called when the selected SpriteCollection is force built.
		/// </summary>
		void ForceBuild();
	}
}
