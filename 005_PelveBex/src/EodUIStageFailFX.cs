/*
 * Stage-fail effect component with no members beyond its EodUIBase base.
 */
using UnityEngine;

public class EodUIStageFailFX : EodUIBase
{
}
