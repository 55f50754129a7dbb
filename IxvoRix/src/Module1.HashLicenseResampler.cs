/*
 * Holds unmanaged helpers for three jobs: a two-line, five-round compression step that folds a
 * sixteen-word block into a five-word state; thin wrappers over the pp_ licensing calls, which
 * share the bey handle and the bez flag; and resampler and biquad filter routines that reach
 * struct fields by fixed byte offsets. The licensing wrappers only act on bey while bez is set,
 * and CloseLicense clears both. ResampleAndWait starts a resampler run and polls
 * GetResamplerStatus until the run reports -1. FilterBiQuad runs ProcessBiQuadSample over a
 * circular buffer, first warming up the filter history and then filtering in place.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using BKLICMANLib;
using Microsoft.Win32;

internal partial class Module1
{
	/// <summary>
	/// Updates the five words at MDbuf in place from the sixteen words at X. Two independent lines
	/// (L and R) each start from the same state, run five rounds of sixteen steps with their own
	/// word order, shifts and boolean mixes, and are then cross-added back into the state. The
	/// caller must supply at least 5 and 16 readable words, and MDbuf must be writable. The uint
	/// additions are meant to wrap modulo 2^32.
	/// </summary>
	internal static unsafe void MDcompress(uint* MDbuf, uint* X)
	{
		uint Rol(uint value, int bits)
		{
			// Rotates left by bits. Every call in this method uses a count from 5 to 15, so the
			// right shift by 32 - bits stays within 1..31.
			return value << bits | value >> (32 - bits);
		}

		// Left round 1 and right round 5 add no constant, so only eight constants are declared.
		const uint LeftK2 = 1518500249u;
		const uint LeftK3 = 1859775393u;
		const uint LeftK4 = 2400959708u;
		const uint LeftK5 = 2840853838u;
		const uint RightK1 = 1352829926u;
		const uint RightK2 = 1548603684u;
		const uint RightK3 = 1836072691u;
		const uint RightK4 = 2053994217u;

		// Holds the incoming state in locals, so MDbuf can be overwritten at the end in any order
		// without losing an input.
		uint h0 = MDbuf[0];
		uint h1 = MDbuf[1];
		uint h2 = MDbuf[2];
		uint h3 = MDbuf[3];
		uint h4 = MDbuf[4];

		uint x0 = X[0];
		uint x1 = X[1];
		uint x2 = X[2];
		uint x3 = X[3];
		uint x4 = X[4];
		uint x5 = X[5];
		uint x6 = X[6];
		uint x7 = X[7];
		uint x8 = X[8];
		uint x9 = X[9];
		uint x10 = X[10];
		uint x11 = X[11];
		uint x12 = X[12];
		uint x13 = X[13];
		uint x14 = X[14];
		uint x15 = X[15];

		// aL and aR are not preset: each line's first step adds h0 directly in place of an a
		// register and only then assigns it.
		uint aL;
		uint bL = h1;
		uint cL = h2;
		uint dL = h3;
		uint eL = h4;
		uint aR;
		uint bR = h1;
		uint cR = h2;
		uint dR = h3;
		uint eR = h4;

		// left line, round 1
		aL = Rol((dL ^ cL ^ bL) + x0 + h0, 11) + eL; cL = Rol(cL, 10);
		// Each step follows one pattern: new = Rol(mix(three registers) + block word + old value
		// (+ constant), s) + a fifth register, after which the register two places back is rotated
		// by 10. The five registers trade roles from step to step, so the order of these
		// statements must not change.
		eL = Rol((cL ^ bL ^ aL) + x1 + eL, 14) + dL; bL = Rol(bL, 10);
		dL = Rol((eL ^ bL ^ aL) + x2 + dL, 15) + cL; aL = Rol(aL, 10);
		cL = Rol((eL ^ dL ^ aL) + x3 + cL, 12) + bL; eL = Rol(eL, 10);
		bL = Rol((eL ^ dL ^ cL) + x4 + bL, 5) + aL; dL = Rol(dL, 10);
		aL = Rol((dL ^ cL ^ bL) + x5 + aL, 8) + eL; cL = Rol(cL, 10);
		eL = Rol((cL ^ bL ^ aL) + x6 + eL, 7) + dL; bL = Rol(bL, 10);
		dL = Rol((eL ^ bL ^ aL) + x7 + dL, 9) + cL; aL = Rol(aL, 10);
		cL = Rol((eL ^ dL ^ aL) + x8 + cL, 11) + bL; eL = Rol(eL, 10);
		bL = Rol((eL ^ dL ^ cL) + x9 + bL, 13) + aL; dL = Rol(dL, 10);
		aL = Rol((dL ^ cL ^ bL) + x10 + aL, 14) + eL; cL = Rol(cL, 10);
		eL = Rol((cL ^ bL ^ aL) + x11 + eL, 15) + dL; bL = Rol(bL, 10);
		dL = Rol((eL ^ bL ^ aL) + x12 + dL, 6) + cL; aL = Rol(aL, 10);
		cL = Rol((eL ^ dL ^ aL) + x13 + cL, 7) + bL; eL = Rol(eL, 10);
		bL = Rol((eL ^ dL ^ cL) + x14 + bL, 9) + aL; dL = Rol(dL, 10);
		aL = Rol((dL ^ cL ^ bL) + x15 + aL, 8) + eL; cL = Rol(cL, 10);

		// left line, round 2
		eL = Rol((~aL & cL | bL & aL) + x7 + eL + LeftK2, 7) + dL; bL = Rol(bL, 10);
		dL = Rol((~eL & bL | eL & aL) + x4 + dL + LeftK2, 6) + cL; aL = Rol(aL, 10);
		cL = Rol((~dL & aL | eL & dL) + x13 + cL + LeftK2, 8) + bL; eL = Rol(eL, 10);
		bL = Rol((~cL & eL | dL & cL) + x1 + bL + LeftK2, 13) + aL; dL = Rol(dL, 10);
		aL = Rol((~bL & dL | cL & bL) + x10 + aL + LeftK2, 11) + eL; cL = Rol(cL, 10);
		eL = Rol((~aL & cL | bL & aL) + x6 + eL + LeftK2, 9) + dL; bL = Rol(bL, 10);
		dL = Rol((~eL & bL | eL & aL) + x15 + dL + LeftK2, 7) + cL; aL = Rol(aL, 10);
		cL = Rol((~dL & aL | eL & dL) + x3 + cL + LeftK2, 15) + bL; eL = Rol(eL, 10);
		bL = Rol((~cL & eL | dL & cL) + x12 + bL + LeftK2, 7) + aL; dL = Rol(dL, 10);
		aL = Rol((~bL & dL | cL & bL) + x0 + aL + LeftK2, 12) + eL; cL = Rol(cL, 10);
		eL = Rol((~aL & cL | bL & aL) + x9 + eL + LeftK2, 15) + dL; bL = Rol(bL, 10);
		dL = Rol((~eL & bL | eL & aL) + x5 + dL + LeftK2, 9) + cL; aL = Rol(aL, 10);
		cL = Rol((~dL & aL | eL & dL) + x2 + cL + LeftK2, 11) + bL; eL = Rol(eL, 10);
		bL = Rol((~cL & eL | dL & cL) + x14 + bL + LeftK2, 7) + aL; dL = Rol(dL, 10);
		aL = Rol((~bL & dL | cL & bL) + x11 + aL + LeftK2, 13) + eL; cL = Rol(cL, 10);
		eL = Rol((~aL & cL | bL & aL) + x8 + eL + LeftK2, 12) + dL; bL = Rol(bL, 10);

		// left line, round 3
		dL = Rol(((~aL | eL) ^ bL) + x3 + dL + LeftK3, 11) + cL; aL = Rol(aL, 10);
		cL = Rol(((~eL | dL) ^ aL) + x10 + cL + LeftK3, 13) + bL; eL = Rol(eL, 10);
		bL = Rol(((~dL | cL) ^ eL) + x14 + bL + LeftK3, 6) + aL; dL = Rol(dL, 10);
		aL = Rol(((~cL | bL) ^ dL) + x4 + aL + LeftK3, 7) + eL; cL = Rol(cL, 10);
		eL = Rol(((~bL | aL) ^ cL) + x9 + eL + LeftK3, 14) + dL; bL = Rol(bL, 10);
		dL = Rol(((~aL | eL) ^ bL) + x15 + dL + LeftK3, 9) + cL; aL = Rol(aL, 10);
		cL = Rol(((~eL | dL) ^ aL) + x8 + cL + LeftK3, 13) + bL; eL = Rol(eL, 10);
		bL = Rol(((~dL | cL) ^ eL) + x1 + bL + LeftK3, 15) + aL; dL = Rol(dL, 10);
		aL = Rol(((~cL | bL) ^ dL) + x2 + aL + LeftK3, 14) + eL; cL = Rol(cL, 10);
		eL = Rol(((~bL | aL) ^ cL) + x7 + eL + LeftK3, 8) + dL; bL = Rol(bL, 10);
		dL = Rol(((~aL | eL) ^ bL) + x0 + dL + LeftK3, 13) + cL; aL = Rol(aL, 10);
		cL = Rol(((~eL | dL) ^ aL) + x6 + cL + LeftK3, 6) + bL; eL = Rol(eL, 10);
		bL = Rol(((~dL | cL) ^ eL) + x13 + bL + LeftK3, 5) + aL; dL = Rol(dL, 10);
		aL = Rol(((~cL | bL) ^ dL) + x11 + aL + LeftK3, 12) + eL; cL = Rol(cL, 10);
		eL = Rol(((~bL | aL) ^ cL) + x5 + eL + LeftK3, 7) + dL; bL = Rol(bL, 10);
		dL = Rol(((~aL | eL) ^ bL) + x12 + dL + LeftK3, 5) + cL; aL = Rol(aL, 10);

		// left line, round 4
		cL = Rol((~aL & eL | dL & aL) + x1 + cL + LeftK4, 11) + bL; eL = Rol(eL, 10);
		bL = Rol((~eL & dL | eL & cL) + x9 + bL + LeftK4, 12) + aL; dL = Rol(dL, 10);
		aL = Rol((~dL & cL | dL & bL) + x11 + aL + LeftK4, 14) + eL; cL = Rol(cL, 10);
		eL = Rol((~cL & bL | cL & aL) + x10 + eL + LeftK4, 15) + dL; bL = Rol(bL, 10);
		dL = Rol((~bL & aL | eL & bL) + x0 + dL + LeftK4, 14) + cL; aL = Rol(aL, 10);
		cL = Rol((~aL & eL | dL & aL) + x8 + cL + LeftK4, 15) + bL; eL = Rol(eL, 10);
		bL = Rol((~eL & dL | eL & cL) + x12 + bL + LeftK4, 9) + aL; dL = Rol(dL, 10);
		aL = Rol((~dL & cL | dL & bL) + x4 + aL + LeftK4, 8) + eL; cL = Rol(cL, 10);
		eL = Rol((~cL & bL | cL & aL) + x13 + eL + LeftK4, 9) + dL; bL = Rol(bL, 10);
		dL = Rol((~bL & aL | eL & bL) + x3 + dL + LeftK4, 14) + cL; aL = Rol(aL, 10);
		cL = Rol((~aL & eL | dL & aL) + x7 + cL + LeftK4, 5) + bL; eL = Rol(eL, 10);
		bL = Rol((~eL & dL | eL & cL) + x15 + bL + LeftK4, 6) + aL; dL = Rol(dL, 10);
		aL = Rol((~dL & cL | dL & bL) + x14 + aL + LeftK4, 8) + eL; cL = Rol(cL, 10);
		eL = Rol((~cL & bL | cL & aL) + x5 + eL + LeftK4, 6) + dL; bL = Rol(bL, 10);
		dL = Rol((~bL & aL | eL & bL) + x6 + dL + LeftK4, 5) + cL; aL = Rol(aL, 10);
		cL = Rol((~aL & eL | dL & aL) + x2 + cL + LeftK4, 12) + bL; eL = Rol(eL, 10);

		// left line, round 5
		bL = Rol(((~eL | dL) ^ cL) + x4 + bL + LeftK5, 9) + aL; dL = Rol(dL, 10);
		aL = Rol(((~dL | cL) ^ bL) + x0 + aL + LeftK5, 15) + eL; cL = Rol(cL, 10);
		eL = Rol(((~cL | bL) ^ aL) + x5 + eL + LeftK5, 5) + dL; bL = Rol(bL, 10);
		dL = Rol(((~bL | aL) ^ eL) + x9 + dL + LeftK5, 11) + cL; aL = Rol(aL, 10);
		cL = Rol(((~aL | eL) ^ dL) + x7 + cL + LeftK5, 6) + bL; eL = Rol(eL, 10);
		bL = Rol(((~eL | dL) ^ cL) + x12 + bL + LeftK5, 8) + aL; dL = Rol(dL, 10);
		aL = Rol(((~dL | cL) ^ bL) + x2 + aL + LeftK5, 13) + eL; cL = Rol(cL, 10);
		eL = Rol(((~cL | bL) ^ aL) + x10 + eL + LeftK5, 12) + dL; bL = Rol(bL, 10);
		dL = Rol(((~bL | aL) ^ eL) + x14 + dL + LeftK5, 5) + cL; aL = Rol(aL, 10);
		cL = Rol(((~aL | eL) ^ dL) + x1 + cL + LeftK5, 12) + bL; eL = Rol(eL, 10);
		bL = Rol(((~eL | dL) ^ cL) + x3 + bL + LeftK5, 13) + aL; dL = Rol(dL, 10);
		aL = Rol(((~dL | cL) ^ bL) + x8 + aL + LeftK5, 14) + eL; cL = Rol(cL, 10);
		eL = Rol(((~cL | bL) ^ aL) + x11 + eL + LeftK5, 11) + dL; bL = Rol(bL, 10);
		dL = Rol(((~bL | aL) ^ eL) + x6 + dL + LeftK5, 8) + cL; aL = Rol(aL, 10);
		cL = Rol(((~aL | eL) ^ dL) + x15 + cL + LeftK5, 5) + bL; eL = Rol(eL, 10);
		// This final left step skips the usual Rol(dL, 10). The combine below applies that
		// rotation explicitly.
		bL = Rol(((~eL | dL) ^ cL) + x13 + bL + LeftK5, 6) + aL;

		// right line, round 1
		aR = Rol(((~dR | cR) ^ bR) + x5 + h0 + RightK1, 8) + eR; cR = Rol(cR, 10);
		// The right line repeats the same step pattern independently of the left one. Its mixing
		// functions run in the reverse round order, and it reads the block words in a different
		// permutation.
		eR = Rol(((~cR | bR) ^ aR) + x14 + eR + RightK1, 9) + dR; bR = Rol(bR, 10);
		dR = Rol(((~bR | aR) ^ eR) + x7 + dR + RightK1, 9) + cR; aR = Rol(aR, 10);
		cR = Rol(((~aR | eR) ^ dR) + x0 + cR + RightK1, 11) + bR; eR = Rol(eR, 10);
		bR = Rol(((~eR | dR) ^ cR) + x9 + bR + RightK1, 13) + aR; dR = Rol(dR, 10);
		aR = Rol(((~dR | cR) ^ bR) + x2 + aR + RightK1, 15) + eR; cR = Rol(cR, 10);
		eR = Rol(((~cR | bR) ^ aR) + x11 + eR + RightK1, 15) + dR; bR = Rol(bR, 10);
		dR = Rol(((~bR | aR) ^ eR) + x4 + dR + RightK1, 5) + cR; aR = Rol(aR, 10);
		cR = Rol(((~aR | eR) ^ dR) + x13 + cR + RightK1, 7) + bR; eR = Rol(eR, 10);
		bR = Rol(((~eR | dR) ^ cR) + x6 + bR + RightK1, 7) + aR; dR = Rol(dR, 10);
		aR = Rol(((~dR | cR) ^ bR) + x15 + aR + RightK1, 8) + eR; cR = Rol(cR, 10);
		eR = Rol(((~cR | bR) ^ aR) + x8 + eR + RightK1, 11) + dR; bR = Rol(bR, 10);
		dR = Rol(((~bR | aR) ^ eR) + x1 + dR + RightK1, 14) + cR; aR = Rol(aR, 10);
		cR = Rol(((~aR | eR) ^ dR) + x10 + cR + RightK1, 14) + bR; eR = Rol(eR, 10);
		bR = Rol(((~eR | dR) ^ cR) + x3 + bR + RightK1, 12) + aR; dR = Rol(dR, 10);
		aR = Rol(((~dR | cR) ^ bR) + x12 + aR + RightK1, 6) + eR; cR = Rol(cR, 10);

		// right line, round 2
		eR = Rol((~cR & bR | cR & aR) + x6 + eR + RightK2, 9) + dR; bR = Rol(bR, 10);
		dR = Rol((~bR & aR | eR & bR) + x11 + dR + RightK2, 13) + cR; aR = Rol(aR, 10);
		cR = Rol((~aR & eR | dR & aR) + x3 + cR + RightK2, 15) + bR; eR = Rol(eR, 10);
		bR = Rol((~eR & dR | eR & cR) + x7 + bR + RightK2, 7) + aR; dR = Rol(dR, 10);
		aR = Rol((~dR & cR | dR & bR) + x0 + aR + RightK2, 12) + eR; cR = Rol(cR, 10);
		eR = Rol((~cR & bR | cR & aR) + x13 + eR + RightK2, 8) + dR; bR = Rol(bR, 10);
		dR = Rol((~bR & aR | eR & bR) + x5 + dR + RightK2, 9) + cR; aR = Rol(aR, 10);
		cR = Rol((~aR & eR | dR & aR) + x10 + cR + RightK2, 11) + bR; eR = Rol(eR, 10);
		bR = Rol((~eR & dR | eR & cR) + x14 + bR + RightK2, 7) + aR; dR = Rol(dR, 10);
		aR = Rol((~dR & cR | dR & bR) + x15 + aR + RightK2, 7) + eR; cR = Rol(cR, 10);
		eR = Rol((~cR & bR | cR & aR) + x8 + eR + RightK2, 12) + dR; bR = Rol(bR, 10);
		dR = Rol((~bR & aR | eR & bR) + x12 + dR + RightK2, 7) + cR; aR = Rol(aR, 10);
		cR = Rol((~aR & eR | dR & aR) + x4 + cR + RightK2, 6) + bR; eR = Rol(eR, 10);
		bR = Rol((~eR & dR | eR & cR) + x9 + bR + RightK2, 15) + aR; dR = Rol(dR, 10);
		aR = Rol((~dR & cR | dR & bR) + x1 + aR + RightK2, 13) + eR; cR = Rol(cR, 10);
		eR = Rol((~cR & bR | cR & aR) + x2 + eR + RightK2, 11) + dR; bR = Rol(bR, 10);

		// right line, round 3
		dR = Rol(((~aR | eR) ^ bR) + x15 + dR + RightK3, 9) + cR; aR = Rol(aR, 10);
		cR = Rol(((~eR | dR) ^ aR) + x5 + cR + RightK3, 7) + bR; eR = Rol(eR, 10);
		bR = Rol(((~dR | cR) ^ eR) + x1 + bR + RightK3, 15) + aR; dR = Rol(dR, 10);
		aR = Rol(((~cR | bR) ^ dR) + x3 + aR + RightK3, 11) + eR; cR = Rol(cR, 10);
		eR = Rol(((~bR | aR) ^ cR) + x7 + eR + RightK3, 8) + dR; bR = Rol(bR, 10);
		dR = Rol(((~aR | eR) ^ bR) + x14 + dR + RightK3, 6) + cR; aR = Rol(aR, 10);
		cR = Rol(((~eR | dR) ^ aR) + x6 + cR + RightK3, 6) + bR; eR = Rol(eR, 10);
		bR = Rol(((~dR | cR) ^ eR) + x9 + bR + RightK3, 14) + aR; dR = Rol(dR, 10);
		aR = Rol(((~cR | bR) ^ dR) + x11 + aR + RightK3, 12) + eR; cR = Rol(cR, 10);
		eR = Rol(((~bR | aR) ^ cR) + x8 + eR + RightK3, 13) + dR; bR = Rol(bR, 10);
		dR = Rol(((~aR | eR) ^ bR) + x12 + dR + RightK3, 5) + cR; aR = Rol(aR, 10);
		cR = Rol(((~eR | dR) ^ aR) + x2 + cR + RightK3, 14) + bR; eR = Rol(eR, 10);
		bR = Rol(((~dR | cR) ^ eR) + x10 + bR + RightK3, 13) + aR; dR = Rol(dR, 10);
		aR = Rol(((~cR | bR) ^ dR) + x0 + aR + RightK3, 13) + eR; cR = Rol(cR, 10);
		eR = Rol(((~bR | aR) ^ cR) + x4 + eR + RightK3, 7) + dR; bR = Rol(bR, 10);
		dR = Rol(((~aR | eR) ^ bR) + x13 + dR + RightK3, 5) + cR; aR = Rol(aR, 10);

		// right line, round 4
		cR = Rol((~dR & aR | eR & dR) + x8 + cR + RightK4, 15) + bR; eR = Rol(eR, 10);
		bR = Rol((~cR & eR | dR & cR) + x6 + bR + RightK4, 5) + aR; dR = Rol(dR, 10);
		aR = Rol((~bR & dR | cR & bR) + x4 + aR + RightK4, 8) + eR; cR = Rol(cR, 10);
		eR = Rol((~aR & cR | bR & aR) + x1 + eR + RightK4, 11) + dR; bR = Rol(bR, 10);
		dR = Rol((~eR & bR | eR & aR) + x3 + dR + RightK4, 14) + cR; aR = Rol(aR, 10);
		cR = Rol((~dR & aR | eR & dR) + x11 + cR + RightK4, 14) + bR; eR = Rol(eR, 10);
		bR = Rol((~cR & eR | dR & cR) + x15 + bR + RightK4, 6) + aR; dR = Rol(dR, 10);
		aR = Rol((~bR & dR | cR & bR) + x0 + aR + RightK4, 14) + eR; cR = Rol(cR, 10);
		eR = Rol((~aR & cR | bR & aR) + x5 + eR + RightK4, 6) + dR; bR = Rol(bR, 10);
		dR = Rol((~eR & bR | eR & aR) + x12 + dR + RightK4, 9) + cR; aR = Rol(aR, 10);
		cR = Rol((~dR & aR | eR & dR) + x2 + cR + RightK4, 12) + bR; eR = Rol(eR, 10);
		bR = Rol((~cR & eR | dR & cR) + x13 + bR + RightK4, 9) + aR; dR = Rol(dR, 10);
		aR = Rol((~bR & dR | cR & bR) + x9 + aR + RightK4, 12) + eR; cR = Rol(cR, 10);
		eR = Rol((~aR & cR | bR & aR) + x7 + eR + RightK4, 5) + dR; bR = Rol(bR, 10);
		dR = Rol((~eR & bR | eR & aR) + x10 + dR + RightK4, 15) + cR; aR = Rol(aR, 10);
		cR = Rol((~dR & aR | eR & dR) + x14 + cR + RightK4, 8) + bR; eR = Rol(eR, 10);

		// right line, round 5
		bR = Rol((eR ^ dR ^ cR) + x12 + bR, 8) + aR; dR = Rol(dR, 10);
		aR = Rol((dR ^ cR ^ bR) + x15 + aR, 5) + eR; cR = Rol(cR, 10);
		eR = Rol((cR ^ bR ^ aR) + x10 + eR, 12) + dR; bR = Rol(bR, 10);
		dR = Rol((eR ^ bR ^ aR) + x4 + dR, 9) + cR; aR = Rol(aR, 10);
		cR = Rol((eR ^ dR ^ aR) + x1 + cR, 12) + bR; eR = Rol(eR, 10);
		bR = Rol((eR ^ dR ^ cR) + x5 + bR, 5) + aR; dR = Rol(dR, 10);
		aR = Rol((dR ^ cR ^ bR) + x8 + aR, 14) + eR; cR = Rol(cR, 10);
		eR = Rol((cR ^ bR ^ aR) + x7 + eR, 6) + dR; bR = Rol(bR, 10);
		dR = Rol((eR ^ bR ^ aR) + x6 + dR, 8) + cR; aR = Rol(aR, 10);
		cR = Rol((eR ^ dR ^ aR) + x2 + cR, 13) + bR; eR = Rol(eR, 10);
		bR = Rol((eR ^ dR ^ cR) + x13 + bR, 6) + aR; dR = Rol(dR, 10);
		aR = Rol((dR ^ cR ^ bR) + x14 + aR, 5) + eR; cR = Rol(cR, 10);
		eR = Rol((cR ^ bR ^ aR) + x0 + eR, 15) + dR; bR = Rol(bR, 10);
		dR = Rol((eR ^ bR ^ aR) + x3 + dR, 13) + cR; aR = Rol(aR, 10);
		cR = Rol((eR ^ dR ^ aR) + x9 + cR, 11) + bR; eR = Rol(eR, 10);
		// As on the left, the last rotation of dR is deferred to the combine.
		bR = Rol((eR ^ dR ^ cR) + x11 + bR, 11) + aR;

		// combine both lines into the chaining state
		uint first = Rol(dR, 10) + h1 + cL;
		MDbuf[1] = Rol(dL, 10) + h2 + eR;
		MDbuf[2] = h3 + aR + eL;
		MDbuf[3] = bR + h4 + aL;
		MDbuf[4] = bL + h0 + cR;
		MDbuf[0] = first;
	}

	/// <summary>
	/// Closes the open license handle through pp_lfclose, then resets bey and bez. A second call
	/// does nothing because bez is already false.
	/// </summary>
	internal static void CloseLicense()
	{
		if (bez)
		{
			pp_lfclose(bey);
			bey = 0;
			bez = false;
		}
	}

	/// <summary>
	/// Returns 1 only when pp_libtest answers the fixed challenge with the exact expected reply,
	/// otherwise 0.
	/// </summary>
	internal static short TestLicenseLibrary()
	{
		short result;
		int passed;
		if (pp_libtest(2122232817) == 10195001)
		{
			passed = 1;
		}
		else
		{
			passed = 0;
		}
		result = (short)passed;
		return result;
	}

	/// <summary>
	/// Reads text slot 1 into Company and slot 2 into UserName. When bez is not set, both buffers
	/// are left untouched.
	/// </summary>
	internal static unsafe void GetLicenseUser(sbyte* UserName, sbyte* Company)
	{
		if (bez)
		{
			pp_getvarchar(bey, 1, Company);
			pp_getvarchar(bey, 2, UserName);
		}
	}

	/// <summary>
	/// Writes Company to text slot 1 and UserName to slot 2, the same slots GetLicenseUser reads. A
	/// null pointer skips its slot, so either value can be updated on its own.
	/// </summary>
	internal static unsafe void SetLicenseUser(sbyte* UserName, sbyte* Company)
	{
		if (bez)
		{
			if (Company != null)
			{
				pp_setvarchar(bey, 1, Company);
			}
			if (UserName != null)
			{
				pp_setvarchar(bey, 2, UserName);
			}
		}
	}

	/// <summary>
	/// Reads numeric slot 9 into User1, falling back to pp_cenum() when the stored value is zero.
	/// User2 always comes from cby().
	/// </summary>
	internal static unsafe void GetLicenseUserCodes(int* User1, int* User2)
	{
		pp_getvarnum(bey, 9, User1);
		if (*User1 == 0)
		{
			*User1 = pp_cenum();
		}
		*User2 = cby();
	}

	/// <summary>
	/// With User2, Reg1 and Reg2 all zero, only stores User1 in numeric slot 9, the slot
	/// GetLicenseUserCodes reads first. Otherwise passes the codes on to pp_eztrig1ex. Either way,
	/// a status of exactly 1 maps to 1 and any other status maps to 0.
	/// </summary>
	internal static unsafe short RegisterLicense(int User1, int User2, int Reg1, int Reg2)
	{
		int status;
		int success;
		if ((User2 == 0) && (Reg1 == 0) && (Reg2 == 0))
		{
			status = pp_setvarnum(bey, 9, User1);
		}
		else
		{
			status = pp_eztrig1ex(bey, Reg1, Reg2, 0, User1, User2, 761, 167, null, null);
		}
		short result;
		if (status == 1)
		{
			success = 1;
		}
		else
		{
			success = 0;
		}
		result = (short)success;
		return result;
	}

	/// <summary>
	/// Step 0 calls pp_transfer with handle 0 and returns 405 on failure. Step 1 calls it with the
	/// open bey handle and returns 406 on failure. Both pass cby() as the last argument. Any other
	/// Step value returns 0 without calling anything, as do successful calls.
	/// </summary>
	internal static unsafe short TransferLicense(short Step, sbyte* Password, sbyte* Path)
	{
		short result;
		short step;
		result = 0;
		step = Step;
		if (step != 0)
		{
			if ((step == 1) && pp_transfer(bey, Path, Password, cby()) != 1)
			{
				result = 406;
			}
		}
		else
		{
			short status;
			// On success status takes result, which is still 0 here.
			if (pp_transfer(0, Path, Password, cby()) == 1)
			{
				status = result;
			}
			else
			{
				status = 405;
			}
			result = status;
		}
		return result;
	}

	/// <summary>
	/// Starts the run through ResamplerExec, then polls every 100 ms until the status word reads
	/// -1. Each poll also writes false into the abort flag, so an abort set elsewhere is cleared by
	/// the next poll. Always returns 0.
	/// </summary>
	internal static unsafe short ResampleAndWait(Resampler* resampler, double* @in, double* @out, int inCount, int outCount)
	{
		ResamplerExec(resampler, @in, @out, inCount, outCount);
		if (GetResamplerStatus(resampler, false) != -1)
		{
			do
			{
				Sleep(100U);
			}
			while (GetResamplerStatus(resampler, false) != -1);
		}
		return 0;
	}

	/// <summary>
	/// Under the critical section whose pointer is stored at offset 72, writes Abort to the flag
	/// byte at offset 70 and reads the short status at offset 68. Doing both under the same lock
	/// keeps the flag write and the status read consistent with the resampler's own updates.
	/// </summary>
	internal static unsafe short GetResamplerStatus(Resampler* resampler, [MarshalAs(UnmanagedType.U1)] bool Abort)
	{
		EnterCriticalSection(*(_RTL_CRITICAL_SECTION**)((nint)resampler + 72));
		*(bool*)((nint)resampler + 70) = Abort;
		short status;
		status = *(short*)((nint)resampler + 68);
		LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)((nint)resampler + 72));
		return status;
	}

	/// <summary>
	/// Sums the power series for the zeroth-order modified Bessel function: each term is the
	/// previous one times (x/2 / k) squared. For x = 2 the terms are 1, 1, 0.25, 0.0278, … and the
	/// sum approaches about 2.2796. The resampler argument is not read.
	/// </summary>
	internal static unsafe double BesselI0(Resampler* resampler, double x)
	{
		double term;
		term = 1.0;
		double sum;
		sum = 1.0;
		double half;
		half = x * 0.5;
		int k;
		k = 1;
		double ratio;
		// Stops once a term falls below 1e-21 of the running sum. The first term is always added,
		// so a zero x returns 1 + 0 = 1.
		do
		{
			ratio = half / k;
			k = k + 1;
			term = ratio * ratio * term;
			sum = term + sum;
		}
		while (term >= sum * 9.9999999999999998E-22);
		return sum;
	}

	/// <summary>
	/// One direct-form step: output = c8*x + c16*x1 + c24*x2 - c32*y1 - c40*y2. Here c8…c40 are
	/// doubles at those offsets, x1 and x2 are the inputs stored at 64 and 72, and y1 and y2 are
	/// the outputs stored at 48 and 56. Both histories are then shifted by one sample, so each call
	/// depends on every earlier call on the same filter.
	/// </summary>
	internal static unsafe double ProcessBiQuadSample(BiQuad* filter, double in0)
	{
		double previousInput = *(double*)((nint)filter + 64);
		double previousOutput;
		previousOutput = *(double*)((nint)filter + 48);
		double output = *(double*)((nint)filter + 16) * previousInput + *(double*)((nint)filter + 8) * in0 + *(double*)((nint)filter + 24) * *(double*)((nint)filter + 72) - *(double*)((nint)filter + 32) * previousOutput - *(double*)((nint)filter + 40) * *(double*)((nint)filter + 56);
		*(double*)((nint)filter + 72) = previousInput;
		*(double*)((nint)filter + 64) = in0;
		*(double*)((nint)filter + 56) = previousOutput;
		*(double*)((nint)filter + 48) = output;
		return output;
	}

	/// <summary>
	/// Treats data as a circular buffer of length samples. It first feeds the 200 samples just
	/// before start through the filter and discards them, to settle the history. It then filters
	/// length samples in place from start onward, wrapping around the end.
	/// </summary>
	internal static unsafe void FilterBiQuad(BiQuad* filter, double* data, int start, int length)
	{
		// Moves the warm-up start back 200 samples and wraps it into range by adding length. For
		// example, with length 1000 and start 50, offset becomes 850, and the warm-up reads
		// 850..999 then 0..49. When length is below 200 the warm-up passes over the buffer more
		// than once.
		int offset = start - 200;
		if (offset < 0)
		{
			do
			{
				offset = length + offset;
			}
			while (offset < 0);
		}
		int i = 0;
		int next;
		do
		{
			ProcessBiQuadSample(filter, data[(i + offset) % length]);
			next = i + 1;
			i = next;
		}
		while (next <= 199);
		int index;
		// index % length stays a valid position only while start is not negative. Every sample is
		// rewritten exactly once, and the pass ends on data[start - 1] after wrapping.
		if (length > 0)
		{
			index = start;
			int remaining;
			remaining = length;
			do
			{
				double* sample = data + index % length;
				double filtered;
				filtered = ProcessBiQuadSample(filter, sample[0]);
				*sample = filtered;
				int nextIndex = index + 1;
				index = nextIndex;
				int left = remaining - 1;
				remaining = left;
			}
			while (remaining > 0);
		}
	}
}
