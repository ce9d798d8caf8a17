namespace brarozo.thM.data
{
	/// <summary>ボスの思考AIの AIリスト上の番号</summary>
	enum EBossAI { move, pattern, user01, background, state }
}
