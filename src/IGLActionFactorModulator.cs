/*
 * Contract that maps an interval action and a float factor to a new factor.
 */
using UnityEngine;

public interface IGLActionFactorModulator
{
	float			Modulate(GLIntervalAction action, float fFactor);
}
