/*
 * Draws registered 3D background models into a fixed region of the back buffer, using the current
 * camera key from CCameraPath and the current fog from CFogAnimation. The singleton must get
 * initialize() before any draw, since the device and area it sets are read on every draw. create()
 * registers a CModel with the CStateDraw state, so each CModel's draw routes back into the private
 * draw method with its own model. Every draw temporarily swaps the device viewport to the stored
 * area and puts the previous viewport back at the end.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.CL.entity.fryweight;
using brarozo.thM.core;
using brarozo.thM.CPD.camerapath;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.CL.entity.animation
{
	/// <summary>
	/// 3D背景のモデルを、カメラパスとフォグに沿ってフィールドに描画するマネージャです。
	/// </summary>
	internal sealed class CBGModelManager : CFlyweight<CBGModelManager.CModel>
	{
		/// <summary>
		/// 唯一のインスタンス。
		/// </summary>
		public static readonly CBGModelManager instance = new CBGModelManager();

		/// <summary>
		/// 描画先のグラフィックデバイス。
		/// </summary>
		private GraphicsDevice device;

		/// <summary>
		/// 描画先の領域（バックバッファ上の座標）。
		/// </summary>
		private Rectangle area;

		/// <summary>
		/// new できないようにデフォルトコンストラクタを private に。
		/// </summary>
		private CBGModelManager()
			: base(() => new CModel())
		{
		}

		/// <summary>
		/// 描画先を設定します。
		/// </summary>
		/// <param name="device">グラフィックデバイス。</param>
		/// <param name="area">描画先の領域（バックバッファ上の座標）。</param>
		public void initialize(GraphicsDevice device, Rectangle area)
		{
			// Stored for later draws rather than used here, so calling it again simply retargets
			// all later draws.
			this.device = device;
			this.area = area;
		}

		/// <summary>
		/// 背景モデルを登録します。
		/// </summary>
		/// <param name="model">モデル。</param>
		/// <returns>モデルを描画するエンティティ。</returns>
		public CModel create(Model model)
		{
			// The entity comes from the base factory in the drawing state; the model is set right
			// after, before any draw can read it.
			CModel result = create(CStateDraw.instance);
			result.model = model;
			return result;
		}

		/// <summary>
		/// モデルを現在のカメラとフォグで描画します。
		/// </summary>
		/// <param name="model">モデル。</param>
		private void draw(Model model)
		{
			Viewport viewport = device.Viewport;
			// After this, device.Viewport.AspectRatio in the projection below is the area's ratio,
			// not the whole back buffer's.
			device.Viewport = new Viewport(area);
			// Only depth is cleared, so whatever colour is already in the area stays as the
			// backdrop; because each model's draw clears depth again, a model drawn later is never
			// hidden behind one drawn earlier.
			device.Clear(ClearOptions.DepthBuffer, Color.Black, 1f, 0);
			device.DepthStencilState = DepthStencilState.Default;
			device.BlendState = BlendState.Opaque;
			device.RasterizerState = RasterizerState.CullCounterClockwise;
			device.SamplerStates[0] = SamplerState.LinearWrap;
			// Both values are read once per model, so every mesh of this model uses the same
			// camera and fog frame.
			CCameraPathData.SCameraData camera = CCameraPath.instance.current;
			CFogAnimationData.SFogData fog = CFogAnimation.instance.current;
			bool fogEnabled = CGame.preferenceData.data.isEnabledFog;
			Matrix[] transforms = new Matrix[model.Bones.Count];
			// Absolute bone transforms put each mesh in model space through its parent bone chain;
			// the World matrix below picks the mesh's entry by ParentBone.Index.
			model.CopyAbsoluteBoneTransformsTo(transforms);
			foreach (ModelMesh mesh in model.Meshes)
			{
				// Each effect is cast to BasicEffect by the foreach, since World, View, Projection
				// and the fog settings are set through that type.
				foreach (BasicEffect effect in mesh.Effects)
				{
					effect.World = transforms[mesh.ParentBone.Index];
					// fromGap shifts only the eye position; the look-at target stays camera.to.
					effect.View = Matrix.CreateLookAt(camera.from + CCameraPath.instance.fromGap, camera.to, camera.up);
					effect.Projection = Matrix.CreatePerspectiveFieldOfView(
						camera.fov, device.Viewport.AspectRatio, 1f, 10000f);
					// With fog turned off in the preferences, the fog colour and range are still
					// written but have no effect.
					effect.FogEnabled = fogEnabled;
					effect.FogColor = fog.color.ToVector3();
					effect.FogStart = fog.near;
					effect.FogEnd = fog.far;
				}
				mesh.Draw();
			}
			// Restores the viewport saved at the start, so later drawing is again unaffected by
			// area.
			device.Viewport = viewport;
		}

		/// <summary>
		/// 背景モデル1つ分のエンティティです。
		/// </summary>
		internal sealed class CModel : CEntity
		{
			/// <summary>描画するモデル。</summary>
			public Model model;
		}

		/// <summary>
		/// 背景モデルを描画する状態です。
		/// </summary>
		private sealed class CStateDraw : CState<CModel, object>
		{
			/// <summary>この状態の唯一の実体です。</summary>
			public static readonly IState<CModel, object> instance = new CStateDraw();

			/// <summary>モデルを描画します。</summary>
			public override void draw(CModel entity, object privateMembers, GameTime gameTime)
			{
				CBGModelManager.instance.draw(entity.model);
			}
		}
	}
}
