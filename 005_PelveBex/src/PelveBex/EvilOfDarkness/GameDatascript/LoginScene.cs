/*
 * Plain holder for a login scene's bundle path, bundle name and version, with no packed checks.
 */
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class LoginScene
    {
        public const int MemberCount = 3;

        public string bundlePath;

        public string bundleName;

        public int version;
    }
}
