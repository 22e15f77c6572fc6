/*
 * Loading-tip record with only the fields inherited from Prop.
 */
using UnityEngine;

namespace XMLConfig
{
    public class LoadingTip : Prop
    {
        public LoadingTip()
        {
        }
    }
}
