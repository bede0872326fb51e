/*
 * Adds a Clamp extension that limits a double to [min, max].
 */
using System;

namespace ObtaRel.Extensions
{
    public static class DoubleExtension
    {
        public static double Clamp(this double self, double min, double max) =>
            Math.Min(max, Math.Max(self, min));
    }
}
