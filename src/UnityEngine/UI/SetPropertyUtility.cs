/*
 * Assigns a new value to a field passed by reference only when it differs, returning whether it
 * changed so callers can skip follow-up work when nothing did.
 */
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    internal static class SetPropertyUtility
    {
        public static bool SetColor(ref UnityEngine.Color currentValue, UnityEngine.Color newValue)
        {
            // The four channels are compared exactly, so any tiny float difference counts as a
            // change.
            if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue))
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Two nulls count as equal; a null current value with a non-null new one, or Equals
            // returning false, assigns.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;

            currentValue = newValue;
            return true;
        }
    }
}
