/*
 * Treats null, empty and whitespace-only strings as empty.
 */
using System;
using UnityEngine;
using System.CodeDom.Compiler;

namespace Game.Util {
    public class StringUtils {

        public static bool IsEmpty(string str) {
            return str == null || str.Trim().Length == 0;
        }

    }
}
