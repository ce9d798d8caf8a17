namespace brarozo.thM.data
{
	/// <summary>ザコの思考AIの AIリスト上の番号</summary>
	enum EZakoAI { attack, move }
}
