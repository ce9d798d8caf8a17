namespace brarozo.thM.data {
	/// <summary>
	/// 入力ボタンの添字（キー割り当ての並び順）
	/// </summary>
	enum EInput { move, shot, bomb, slow, skip, pause, decide, cancel }
}
