/*
 * Stores one mahjong tile as a suite and a number packed into one byte, with the high nibble as
 * suite and the low nibble as number. It also carries selection and meld flags, but equality,
 * hashing and ordering use only suite and number.
 */
using System;
using UnityEngine;

/// <summary>
/// 麻将类，静态麻将牌信息，麻将的数值、花色特性
/// </summary>
public struct MaJiang : IComparable<MaJiang> {
    /// <summary>
    /// The suite keeps the masked, unshifted high nibble, so it is a multiple of 16, for example 32
    /// for 0x23.
    /// </summary>
    private int _suite;
    private int _num;

    /// <summary>
    /// None of these flags affect Equals, GetHashCode or CompareTo, so two tiles that differ only
    /// in flags count as equal.
    /// </summary>
    private bool _isSelect;
    private bool _chi;
    private bool _peng;
    private bool _lanPai;
    private bool _mingGang;
    private bool _anGang;
    private bool _pengEd;

    /// <summary>
    /// 麻将数值实例化构造器
    /// </summary>
    /// <param name="b">0x00至0x48</param>
    public MaJiang(byte b) {
        _num = (b) & 0x0F;
        this._suite = (b) & 0xF0;
        this._isSelect = false;
        this._chi = false;
        this._peng = false;
        this._mingGang = false;
        this._anGang = false;
        this._lanPai = false;
        this._pengEd = false;
    }
    /// <summary>
    /// Bits above the low byte are dropped, so 0x123 becomes 0x23.
    /// </summary>
    public MaJiang(int Pos)
        : this((byte)Pos) {
    }

    public int Suite { get { return _suite; } set { _suite = value; } }
    public int Num { get { return _num; } set { _num = value; } }

    public bool IsSelect { get { return _isSelect; } set { _isSelect = value; } }
    public bool Chi { get { return _chi; } set { _chi = value; } }
    public bool Peng { get { return _peng; } set { _peng = value; } }
    public bool LanPai { get { return _lanPai; } set { _lanPai = value; } }
    public bool MingGang { get { return _mingGang; } set { _mingGang = value; } }
    public bool AnGang { get { return _anGang; } set { _anGang = value; } }
    public bool PengEd { get { return _pengEd; } set { _pengEd = value; } }

    public override int GetHashCode() {
        // Equal tiles have equal suite and number, so they hash the same, as Equals requires.
        return Suite.GetHashCode() ^ Num.GetHashCode();
    }

    public override string ToString() {
        return Suite + "|" + Num;
    }

    public override bool Equals(object obj) {
        if (!(obj is MaJiang)) {
            return false;
        }
        MaJiang o = (MaJiang)obj;
        if (Suite == o.Suite && Num == o.Num) {
            return true;
        }
        return false;
    }

    public int ToInt() {
        // Adding the fields reverses the constructor's split: 32 + 3 = 35 = 0x23. This holds only
        // while Num is below 16 and Suite is a multiple of 16, and the setters do not enforce
        // either.
        return Suite + Num;
    }

    public byte ToByte() {
        return (byte)(Suite + Num);
    }

    /// <summary>
    /// Tiles sort by suite first, then by number, and the result is 0 exactly when Equals is true.
    /// </summary>
    public int CompareTo(MaJiang other) {
        if (Suite == other.Suite) {
            if (Num == other.Num) {
                return 0;
            } else if (Num > other.Num) {
                return 1;
            } else {
                return -1;
            }
        } else {
            if (Suite > other.Suite) {
                return 1;
            } else {
                return -1;
            }
        }
    }
}
