/*
 * Lists nine planet platform values; the type holds no logic.
 */
using UnityEngine;
public enum PlanetPlatform
{
    EARTH,
    CLASSITRON,
    NITRON,
    RADITRON,
    PADITRON,
    EXCITORN,
    IMMEDIATRON,
    AURAZION,
    SPACESTATION
}
