using UnityEngine;

/// <summary>
/// One stair block of StageMgr.listStageBlock. It is a struct: StageMgr reuses one local for every
/// block and changes list entries by copy, modify and write back.
/// </summary>
public struct BlockInfo
{
	public bool turn;				// last block of a run; the direction changes after it
	public bool isLeft;				// the run goes left
	public GameObject objBlock;
	// Made only in MEGAVOLT mode, otherwise null.
	public GameObject voltAni;
	public GameObject voltMark;
	public GameObject voltWarning;
}
