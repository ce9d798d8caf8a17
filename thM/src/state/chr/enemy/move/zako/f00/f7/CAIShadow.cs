/*
 * Keeps a shadow enemy beside its parent at a fixed offset, and every 120 counts it flags the
 * enemy and hands its single sub-AI a shot pattern. The left and right instances differ only in
 * which side of the parent they hold.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight;
namespace brarozo.thM.state.chr.enemy.move.zako.f00.f7
{
	/// <summary>
	/// 赤い『ふぇいく』の基本AIです。
	/// </summary>
	internal sealed class CAIShadow : CStateShadowBase
	{
		public static readonly IState<CEnemy, object> left = new CAIShadow(-1);
		public static readonly IState<CEnemy, object> right = new CAIShadow(1);
		private readonly Quaternion rotate;
		/// <summary>
		/// <see cref="CAIShadow"/>クラスの<see langword="private"/>コンストラクタです。
		/// </summary>
		/// <param name="dir">移動方向フラグ（左右）。</param>
		private CAIShadow(int dir)
		{
			// A dir of -1 or 1 turns the offset by -90 or +90 degrees about Z.
			rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver2 * dir);
		}

		/// <summary>【CState】セットアップを行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		public override void setup(CEnemy entity, object privateMembers)
		{
			base.setup(entity, privateMembers);
			// Sets the sub-AI list to one entry, which update addresses as index 0.
			entity.aiList.Count = 1;
		}

		/// <summary>【CState】思考を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void update(CEnemy entity, object privateMembers, GameTime gameTime)
		{
			if(entity.parent != null)
			{
				int counter = entity.counter;
				// True at counts 60, 180, 300 and so on; slow, from the base class, chooses the
				// sequence over the single shot AI.
				if(counter % 120 == 60)
				{
					entity.overAndKill = true;
					((CEntity)entity.aiList[0]).nextState = slow ? Stage00.Stage7.Ai.ShadowShotSequence.instance : Stage00.Stage7.Ai.ShadowShotAI.instance;
				}
				Vector2 position = entity.parent.position;
				Vector2 direction = CVectorUtil.normalize(CPlayer.instance.position - position, Vector2.UnitY);
				// The target point is 28 units from the parent, perpendicular to the parent's line
				// to the player, with UnitY as the fallback when they coincide. Velocity is set to
				// the whole gap from the current position to that point.
				entity.velocity = position + Vector2.Transform(direction * 28.0f, rotate) - entity.position;
			}
			base.update(entity, privateMembers, gameTime);
		}
	}
}
