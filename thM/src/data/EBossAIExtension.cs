/*
 * Maps a boss AI enum value to a slot in the character's aiList, raising the list's Count to index
 * + 1 first when the slot lies past the end.
 */
using brarozo.nineball.entity;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.data
{
	/// <summary>ボスの思考AIの拡張メソッドを提供します。</summary>
	static class EBossAIExtension
	{
		/// <summary>AIリストから取り出します。</summary>
		/// <param name="index">取り出すAIの番号</param>
		/// <param name="character">AIリストが入っているエンティティ</param>
		/// <returns>エンティティ</returns>
		public static CVariableOwner getEntity(
			this EBossAI index, CCharacter character)
		{
			int position = (int)index;
			// Growing the list here lets callers use any enum value without setting up the slot
			// beforehand.
			if (position >= character.aiList.Count)
			{
				character.aiList.Count = position + 1;
			}
			return character.aiList[position];
		}
	}
}
