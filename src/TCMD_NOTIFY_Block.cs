/*
 * Carries a BlockType, a MaJiang value named LastMJ and the DeskPosition seat it concerns.
 */
using UnityEngine;

public struct TCMD_NOTIFY_Block
{
    public BlockType blockType;
    public MaJiang LastMJ;
    public DeskPosition DeskIndex;
}
