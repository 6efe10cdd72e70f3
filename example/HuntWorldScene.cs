using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The Loading scene: the loading-info screen, its turning indicators, and the loader that Enter hands on.
        static partial void LoadingScreen()
        {
            var canvas = UI("Canvas");
            canvas.Add<CustomInfoLevelLoader>();
            var info = UI("LoadingInfo", canvas.transform).Add<BHLoadingInfoControl>();
            info.nextButtonText = Label("NextButtonText", info.transform);
            Label("LoadingLabel", info.transform, "Loading").gameObject.Add<NULoadingLabel>();
            Img("Rotator", info.transform).gameObject.Add<NURotator>(r => { r.SpeedVector = new Vector3(0, 0, -90); r.speedFillUp = 0.5f; r.speedFillDown = 0.5f; });
            UI("Indicator", info.transform).Add<LoadingIndicator>(i => i.speed = 90);
        }
    }
}
