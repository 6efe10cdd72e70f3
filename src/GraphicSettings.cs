/*
 * Loads, applies and saves the options menu settings: fullscreen, resolution and a quality preset.
 * The preset covers texture, anti-aliasing, vsync, view distance and shadow values plus four
 * post-processing effects. The menu also holds slow motion, mouse sensitivity and inversion. Start
 * reads each saved value from PlayerPrefsHelper, pushes it to the UI and the engine, then attaches
 * the dropdown listeners. Choosing a preset runs the state setter, which drives every sub-setting
 * through the Set methods and the effect toggles. Changing any sub-setting by hand saves it and
 * switches the preset to Custom, which reloads all saved values, and the auto flag keeps these two
 * paths apart.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public class GraphicSettings : MonoBehaviour
{
    /// <summary>
    /// True only while the state setter applies a preset. The Change methods and toggles test it,
    /// so values a preset pushes into dropdowns or toggles do not switch the preset to Custom and
    /// re-enter the setter.
    /// </summary>
    bool auto = false;

    /// <summary>
    /// The order matches the quality dropdown entries and the int saved under QualityState;
    /// SetQuality and ChangeQuality cast that index straight to this enum.
    /// </summary>
    public enum QualityState
    {
        VeryLow,
        Low,
        Medium,
        High,
        VeryHigh,
        Fantastic,
        Custom
    }

    public QualityState quaSt;
    /// <summary>
    /// The effect methods are toggles, so each case sets a flag to the opposite of the wanted state
    /// before calling them: isPostPro = true followed by PostProcessingEffects leaves
    /// post-processing off. Traced through, VeryLow and Low turn all four effects off, Medium and
    /// High turn on only post-processing, VeryHigh adds ambient occlusion and depth of field, and
    /// Fantastic adds motion blur too.
    /// </summary>
    QualityState state
    {
        get { return quaSt; }
        set
        {
            quaSt = value;

            switch (quaSt)
            {
                // Differs from Low only in texture quality 1, which halves texture resolution.
                // View distance 2 gives a far clip plane of 200. Every Set method and toggle saves
                // its value, so applying any preset overwrites the values Custom later reloads.
                case QualityState.VeryLow:
                    auto = true;
                    SetTextureQuality(1);
                    SetAntiAliasing(0);
                    SetVSyncCount(0);
                    SetViewDistance(2);
                    SetShadows(0);
                    SetShadowsResolution(0);
                    isPostPro = true;
                    PostProcessingEffects();
                    isAmbient = true;
                    AmbientOcclusion();
                    isDepth = true;
                    DepthOfField();
                    isBlur = true;
                    MotionBlur();
                    auto = false; break;
                case QualityState.Low:
                    auto = true;
                    SetTextureQuality(0);
                    SetAntiAliasing(0);
                    SetVSyncCount(0);
                    SetViewDistance(2);
                    SetShadows(0);
                    SetShadowsResolution(0);
                    isPostPro = true;
                    PostProcessingEffects();
                    isAmbient = true;
                    AmbientOcclusion();
                    isDepth = true;
                    DepthOfField();
                    isBlur = true;
                    MotionBlur();
                    auto = false;
                    break;
                case QualityState.Medium:
                    auto = true;
                    SetTextureQuality(0);
                    SetAntiAliasing(0);
                    SetVSyncCount(1);
                    SetViewDistance(3);
                    SetShadows(1);
                    SetShadowsResolution(0);
                    isPostPro = false;
                    PostProcessingEffects();
                    isAmbient = true;
                    AmbientOcclusion();
                    isDepth = true;
                    DepthOfField();
                    isBlur = true;
                    MotionBlur();
                    auto = false;
                    break;
                case QualityState.High:
                    auto = true;
                    SetTextureQuality(0);
                    SetAntiAliasing(0);
                    SetVSyncCount(1);
                    SetViewDistance(4);
                    SetShadows(2);
                    SetShadowsResolution(1);
                    isPostPro = false;
                    PostProcessingEffects();
                    isAmbient = true;
                    AmbientOcclusion();
                    isDepth = true;
                    DepthOfField();
                    isBlur = true;
                    MotionBlur();
                    auto = false;
                    break;
                // Anti-aliasing 1 becomes 1 << 1 = 2 samples.
                case QualityState.VeryHigh:
                    auto = true;
                    SetTextureQuality(0);
                    SetAntiAliasing(1);
                    SetVSyncCount(1);
                    SetViewDistance(5);
                    SetShadows(2);
                    SetShadowsResolution(2);
                    isPostPro = false;
                    PostProcessingEffects();
                    isAmbient = false;
                    AmbientOcclusion();
                    isDepth = false;
                    DepthOfField();
                    isBlur = true;
                    MotionBlur();
                    auto = false;
                    break;
                // Anti-aliasing 3 becomes 1 << 3 = 8 samples, and shadow resolution 3 is the
                // highest ShadowResolution value.
                case QualityState.Fantastic:
                    auto = true;
                    SetTextureQuality(0);
                    SetAntiAliasing(3);
                    SetVSyncCount(1);
                    SetViewDistance(5);
                    SetShadows(2);
                    SetShadowsResolution(3);
                    isPostPro = false;
                    PostProcessingEffects();
                    isAmbient = false;
                    AmbientOcclusion();
                    isDepth = false;
                    DepthOfField();
                    isBlur = false;
                    MotionBlur();
                    auto = false;
                    break;
                // Reads each saved value, with a fallback for first use, and reapplies it; each
                // Set call writes the same value back.
                case QualityState.Custom:
                    auto = true;
                    //Texture
                    SetTextureQuality(PlayerPrefsHelper.GetInt("TextureQuality", 0));

                    //Antialiasing
                    SetAntiAliasing(PlayerPrefsHelper.GetInt("AntiAliasing", 0));

                    //VerticalSync
                    SetVSyncCount(PlayerPrefsHelper.GetInt("VSyncCount", 0));

                    //ViewDistance
                    SetViewDistance(PlayerPrefsHelper.GetInt("ViewDistance", 2));

                    //SHadows
                    SetShadows(PlayerPrefsHelper.GetInt("Shadows", 0));

                    //ShadowsResolution
                    SetShadowsResolution(PlayerPrefsHelper.GetInt("ShadowsResolution", 0));

                    //isPostPro
                    isPostPro = !(PlayerPrefsHelper.GetBool("IsPostPro", false));
                    // The flag above was negated because this toggle flips it back: a saved true
                    // becomes false there and true again here, where it is also saved.
                    PostProcessingEffects();

                    //isAmbienrOcclusion
                    isAmbient = !(PlayerPrefsHelper.GetBool("IsAmbientOcclusion", false));
                    AmbientOcclusion();

                    //isDepthOfField
                    isDepth = !(PlayerPrefsHelper.GetBool("IsDepthOfField", false));
                    DepthOfField();

                    //isMotionBlur
                    isBlur = !(PlayerPrefsHelper.GetBool("IsMotionBlur", false));
                    MotionBlur();

                    auto = false;
                    break;
            }
        }
    }
    /// <summary>
    /// Read-only outside the class; presets change only through SetQuality, ChangeQuality and the
    /// Change methods that call it.
    /// </summary>
    public QualityState State
    {
        get { return state; }
    }

    //Настройки дропдаунов
    [Header("Общие настройки")]

    //FullScreen
    [Header("FullScreen")]
    public Dropdown fullScreenDrop;
    public GameObject fullScreenText;

    //Список разрешений
    [Header("Список разрешения")]
    public Dropdown resolutionDrop;
    /// <summary>
    /// Labels for the resolution dropdown; SetResolution also uses the label text itself as its
    /// duplicate test.
    /// </summary>
    List<string> dropOptions = new List<string>();
    /// <summary>
    /// The resolution each dropdown entry stands for, in the same order; a skipped duplicate has none.
    /// </summary>
    List<Resolution> dropResolutions = new List<Resolution>();
    /// <summary>
    /// Every mode Screen.resolutions reports, read in SetResolution.
    /// </summary>
    Resolution[] resolutions;
    Resolution curResolution;
    /// <summary>
    /// Index into dropResolutions, which is the dropdown entry index.
    /// </summary>
    int res = 0;

    //Quality
    [Header("Список качества")]
    public Dropdown qualityDrop;
    public GameObject qualityText;

    //TextureQuality
    [Header("Текстуры")]
    public Dropdown texturesQualityDrop;

    //Antialiasing
    [Header("Сглаживание")]
    public Dropdown antiAliasingDropdown;
    public GameObject antiAliasingText;

    //VerticalSync
    [Header("Вертикальная синхронизация")]
    public Dropdown vSyncCountDropdown;
    public GameObject vSyncCountText;

    //ViewDistance
    [Header("Дальность прорисовки")]
    public Slider viewDistance;
    /// <summary>
    /// The far clip plane in world units, 100 per slider step.
    /// </summary>
    int distance = 0;
    public GameObject mainCamGO;
    /// <summary>
    /// Found by tag in Start when NGameMenu.Instance exists; otherwise the value assigned in the
    /// Inspector is used.
    /// </summary>
    public Camera mainCam;

    //Shadows
    [Header("Тени")]
    public Dropdown shadowsDropdown;
    public GameObject shadowsText;

    //ShadowsResolution
    [Header("Разрешение теней")]
    public Dropdown shadowsResolutionDropdown;
    public GameObject shadowsResolutionText;

    //isSlowMotion
    [Header("Будет ли слоумо в игре")]
    public GameObject slowMotionImage;
    bool isSlowMotion;

    //isPostPro
    [Header("Включен ли постпроцессинг")]
    public GameObject postProImage;
    bool isPostPro;
    /// <summary>
    /// Found only when NGameMenu.Instance exists; while null, slow motion, sensitivity and
    /// inversion changes are only saved, not pushed to the player.
    /// </summary>
    GameObject Player;
    /// <summary>
    /// A shared profile asset: the toggles enable its ambient occlusion, depth of field and motion
    /// blur models directly.
    /// </summary>
    public PostProcessingProfile post;
    public PostProcessingBehaviour postBehaviour;

    //isAmbientOcclusion
    [Header("Включен ли Ambient Occlusion")]
    public GameObject ambientOcclusionImage;
    bool isAmbient;

    //isDepthOfField
    [Header("Включена ли глубина резкости")]
    public GameObject depthOfFieldImage;
    bool isDepth;

    //isMotionBlur
    [Header("Включена ли размытость при движении")]
    public GameObject motionBlurImage;
    bool isBlur;

    //Управление
    [Header("Настройки управления")]

    //MouseSensivity
    [Header("Чувствительность мыши")]
    public Slider sensivitySlider;
    float sens;

    //Inverse
    [Header("Инвертированность мыши")]
    public GameObject inverseImage;
    bool isInverse = false;


    /// <summary>
    /// SetQuality runs before the effect loaders, so SetPostProcessing and the others read back the
    /// flags the preset just saved. The remaining dropdown listeners are attached last, so values
    /// pushed during loading do not call their Change methods.
    /// </summary>
    void Start()
    {
        if (NGameMenu.Instance)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
            mainCamGO = GameObject.FindGameObjectWithTag("MainCamera");
            mainCam = mainCamGO.GetComponent<Camera>();
            postBehaviour = mainCamGO.GetComponent<PostProcessingBehaviour>();
        }

        //FULLSCREEN
        SetFullScreen();

        //Resolution
        SetResolution();

        //Quality
        SetQuality();

        //SlowMotion
        SetSlowMotion();

        //PostProcessing
        SetPostProcessing();

        //isAmbientOcclusion
        SetAmbientOcclusion();

        //isDepthOfField
        SetDepthOfField();

        //isMotionBlur
        SetMotionBlur();

        //MouseSensivity
        SetSensivity();

        //MouseInverting
        SetInverse();

        texturesQualityDrop.onValueChanged.AddListener(ChangeTextureQuality);
        vSyncCountDropdown.onValueChanged.AddListener(ChangeVSyncCount);
        antiAliasingDropdown.onValueChanged.AddListener(ChangeAntiAliasing);
        shadowsDropdown.onValueChanged.AddListener(ChangeShadows);
        shadowsResolutionDropdown.onValueChanged.AddListener(ChangeShadowsResolution);
    }

    /// <summary>
    /// On first run the key is missing, so fullscreen is chosen and stored; index 0 is fullscreen
    /// and 1 windowed. The listener is attached first, so a value change here also reaches
    /// ChangeFullScreen.
    /// </summary>
    void SetFullScreen()
    {
        fullScreenDrop.onValueChanged.AddListener(ChangeFullScreen);
        if (!PlayerPrefsHelper.HasKey("Fullscreen"))
        {
            fullScreenDrop.value = 0;
            Screen.fullScreen = true;
            PlayerPrefsHelper.SetBool("Fullscreen", true);
        }
        else
        {
            if (PlayerPrefsHelper.GetBool("Fullscreen", false))
            {
                fullScreenDrop.value = 0;
                Screen.fullScreen = true;
            }
            else
            {
                fullScreenDrop.value = 1;
                Screen.fullScreen = false;
            }
        }
    }

    void ChangeFullScreen(int num)
    {

        if (num == 0)
        {
            Screen.fullScreen = true;
            PlayerPrefsHelper.SetBool("Fullscreen", true);
        }
        else
        {
            Screen.fullScreen = false;
            PlayerPrefsHelper.SetBool("Fullscreen", false);
        }
        fullScreenText.AddComponent<LocalizeUIText>();
    }

    /// <summary>
    /// Fills the dropdown from Screen.resolutions, skips a mode whose label is already listed, and
    /// selects the entry for the current screen size.
    /// </summary>
    void SetResolution()
    {
        curResolution = Screen.currentResolution;

        resolutions = Screen.resolutions;

        for (int o = 0; o < resolutions.Length; o++)
        {
            int height = resolutions[o].height;
            int width = resolutions[o].width;
            int refreshRate = resolutions[o].refreshRate;

            if (!(dropOptions.Contains(width.ToString() + " x " + height.ToString() + " " + refreshRate.ToString() + "Hz")))
            {
                dropResolutions.Add(resolutions[o]);
                // A zero refresh rate gives a label without the Hz part.
                if (refreshRate == 0)
                {
                    dropOptions.Add(width.ToString() + " x " + height.ToString());
                }
                else
                {
                    dropOptions.Add(width.ToString() + " x " + height.ToString() + " " + refreshRate.ToString() + "Hz");
                }

            }
            else
            {
                // A skipped duplicate's entry, and its match with the current resolution, came earlier.
                continue;
            }

            // Refresh rate is not compared. With 1920 x 1080 60Hz listed before 1920 x 1080 144Hz,
            // both match and res ends on the later 144Hz entry.
            if (curResolution.width == resolutions[o].width && curResolution.height == resolutions[o].height)
            {
                res = dropResolutions.Count - 1;
                PlayerPrefsHelper.SetInt("Resolution", res);
            }
        }

        // The listener is attached before value is set, so selecting res can call ChangeResolution
        // and apply that mode.
        resolutionDrop.AddOptions(dropOptions);
        resolutionDrop.onValueChanged.AddListener(ChangeResolution);
        resolutionDrop.value = res;
    }

    void ChangeResolution(int num)
    {
        res = num;
        // Uses the resolution the dropdown entry stands for, keeping the current fullscreen mode.
        Screen.SetResolution(dropResolutions[num].width, dropResolutions[num].height, Screen.fullScreen);
        PlayerPrefsHelper.SetInt("Resolution", num);
    }

    void SetQuality()
    {
        qualityText.AddComponent<LocalizeUIText>();
        // The saved preset index, with Medium as the default; applying it through the state setter
        // also saves every sub-setting.
        int value = PlayerPrefsHelper.GetInt("QualityState", (int)QualityState.Medium);
        // The Unity quality level is set before the preset, as in ChangeQuality, so the preset's (or
        // Custom's saved) texture, shadow, AA and vsync values replace the level's own.
        QualitySettings.SetQualityLevel(value);
        state = (QualityState)value;
        qualityDrop.value = value;
        qualityDrop.onValueChanged.AddListener(ChangeQuality);
    }

    /// <summary>
    /// Applies and saves a preset. The sub-setting handlers call it with Custom, which reloads
    /// every saved value into the UI and the engine.
    /// </summary>
    void ChangeQuality(int num)
    {
        qualityText.AddComponent<LocalizeUIText>();
        QualitySettings.SetQualityLevel(num);
        state = (QualityState)num;
        PlayerPrefsHelper.SetInt("QualityState", num);
    }

    /// <summary>
    /// The Set methods serve presets and loading: they set the control, save the value and apply
    /// it, with no switch to Custom.
    /// </summary>
    void SetTextureQuality(int value)
    {
        texturesQualityDrop.value = value;
        PlayerPrefsHelper.SetInt("TextureQuality", value);
        // 0 uses full-size textures and 1 uses each texture's half-size mipmap.
        QualitySettings.masterTextureLimit = value;
    }

    /// <summary>
    /// Saved before ChangeQuality because the Custom preset it runs reloads this key; saving
    /// afterwards would let Custom restore the old value.
    /// </summary>
    void ChangeTextureQuality(int num)
    {
        PlayerPrefsHelper.SetInt("TextureQuality", num);
        if (!auto)
        {
            ChangeQuality((int)QualityState.Custom);
            qualityDrop.value = (int)QualityState.Custom;
        }
        QualitySettings.masterTextureLimit = num;
    }

    void SetVSyncCount(int value)
    {
        vSyncCountText.AddComponent<LocalizeUIText>();
        vSyncCountDropdown.value = value;
        PlayerPrefsHelper.SetInt("VSyncCount", value);
        // 0 turns vsync off and 1 waits for every vertical blank.
        QualitySettings.vSyncCount = value;
    }

    void ChangeVSyncCount(int num)
    {
        PlayerPrefsHelper.SetInt("VSyncCount", num);
        if (!auto)
        {
            ChangeQuality((int)QualityState.Custom);
            qualityDrop.value = (int)QualityState.Custom;
        }
        vSyncCountText.AddComponent<LocalizeUIText>();
        QualitySettings.vSyncCount = num;
    }

    void SetAntiAliasing(int value)
    {
        antiAliasingText.AddComponent<LocalizeUIText>();
        antiAliasingDropdown.value = value;
        PlayerPrefsHelper.SetInt("AntiAliasing", value);
        // Entries Off, 2x, 4x and 8x are 0, 2, 4 and 8 samples.
        QualitySettings.antiAliasing = value == 0 ? 0 : 1 << value;
    }

    /// <summary>
    /// Same order as ChangeTextureQuality; dropdown index 3 gives 8 samples.
    /// </summary>
    void ChangeAntiAliasing(int num)
    {
        PlayerPrefsHelper.SetInt("AntiAliasing", num);
        if (!auto)
        {
            ChangeQuality((int)QualityState.Custom);
            qualityDrop.value = (int)QualityState.Custom;
        }
        antiAliasingText.AddComponent<LocalizeUIText>();
        QualitySettings.antiAliasing = num == 0 ? 0 : 1 << num;
    }

    /// <summary>
    /// Used by presets: value 2 gives a far clip plane of 200 and 5 gives 500.
    /// </summary>
    void SetViewDistance(int value)
    {
        viewDistance.value = value;
        PlayerPrefsHelper.SetInt("ViewDistance", value);
        distance = value * 100;
        mainCam.farClipPlane = distance;
    }

    /// <summary>
    /// The slider value is truncated to a whole step before scaling, so 3.7 gives 300. It is saved
    /// before the switch to Custom so the reload keeps it.
    /// </summary>
    public void ChangeViewDistance()
    {
        distance = (int)viewDistance.value * 100;
        mainCam.farClipPlane = distance;
        PlayerPrefsHelper.SetInt("ViewDistance", (int)viewDistance.value);
        if (!auto)
        {
            ChangeQuality((int)QualityState.Custom);
            qualityDrop.value = (int)QualityState.Custom;
        }
    }

    void SetShadows(int value)
    {
        shadowsText.AddComponent<LocalizeUIText>();
        shadowsDropdown.value = value;
        PlayerPrefsHelper.SetInt("Shadows", value);
        // The dropdown index maps onto ShadowQuality: 0 disables shadows, 1 allows hard shadows
        // only, and 2 allows hard and soft shadows.
        QualitySettings.shadows = (ShadowQuality)value;
    }

    void ChangeShadows(int num)
    {
        PlayerPrefsHelper.SetInt("Shadows", num);
        if (!auto)
        {
            ChangeQuality((int)QualityState.Custom);
            qualityDrop.value = (int)QualityState.Custom;
        }
        shadowsText.AddComponent<LocalizeUIText>();
        QualitySettings.shadows = (ShadowQuality)num;
    }

    void SetShadowsResolution(int value)
    {
        shadowsResolutionText.AddComponent<LocalizeUIText>();
        shadowsResolutionDropdown.value = value;
        PlayerPrefsHelper.SetInt("ShadowsResolution", value);
        // Indexes 0 to 3 map onto ShadowResolution from Low to VeryHigh.
        QualitySettings.shadowResolution = (ShadowResolution)value;
    }

    void ChangeShadowsResolution(int num)
    {
        PlayerPrefsHelper.SetInt("ShadowsResolution", num);
        if (!auto)
        {
            ChangeQuality((int)QualityState.Custom);
            qualityDrop.value = (int)QualityState.Custom;
        }
        shadowsResolutionText.AddComponent<LocalizeUIText>();
        QualitySettings.shadowResolution = (ShadowResolution)num;
    }

    /// <summary>
    /// Defaults to on and belongs to no preset, though changing it still switches the preset to
    /// Custom.
    /// </summary>
    void SetSlowMotion()
    {
        isSlowMotion = PlayerPrefsHelper.GetBool("IsSlowMotion", true);
        slowMotionImage.SetActive(isSlowMotion);
    }
    public void SlowMotion()
    {
        if (!auto)
        {
            ChangeQuality((int)QualityState.Custom);
            qualityDrop.value = (int)QualityState.Custom;
        }
        // The switch to Custom comes first; the Custom reload does not touch isSlowMotion, so this
        // flip still applies.
        if (!isSlowMotion)
        {
            isSlowMotion = true;
        }
        else
        {
            isSlowMotion = false;
        }

        PlayerPrefsHelper.SetBool("IsSlowMotion", isSlowMotion);
        slowMotionImage.SetActive(isSlowMotion);

        // Pushed to the weapon only in a scene where the player was found.
        if (Player != null && WeaponController.Instance != null)
        {
            WeaponController.Instance.isSlowMotion = isSlowMotion;
        }
    }

    /// <summary>
    /// A null profile turns the behaviour's effects off; the check skips this when no behaviour is
    /// set.
    /// </summary>
    void SetPostProcessing()
    {
        isPostPro = PlayerPrefsHelper.GetBool("IsPostPro", false);
        postProImage.SetActive(isPostPro);

        if (postBehaviour != null)
        {
            postBehaviour.profile = isPostPro ? post : null;
        }
    }
    /// <summary>
    /// A toggle that flips the effect on each call. When not in auto, it first switches to Custom,
    /// whose reload sets isPostPro to the saved value through a nested call; the flip below then
    /// inverts that saved value.
    /// </summary>
    public void PostProcessingEffects()
    {
        if (!auto)
        {
            ChangeQuality((int)QualityState.Custom);
            qualityDrop.value = (int)QualityState.Custom;
        }
        if (!isPostPro)
        {
            isPostPro = true;
            postBehaviour.profile = post;
        }
        else
        {
            isPostPro = false;
            postBehaviour.profile = null;
        }
        PlayerPrefsHelper.SetBool("IsPostPro", isPostPro);
        postProImage.SetActive(isPostPro);
    }
    /// <summary>
    /// This effect and the two below are switched on the shared profile's models rather than on the
    /// behaviour, so they show only while the behaviour has the profile set.
    /// </summary>
    void SetAmbientOcclusion()
    {
        isAmbient = PlayerPrefsHelper.GetBool("IsAmbientOcclusion", false);
        ambientOcclusionImage.SetActive(isAmbient);
        post.ambientOcclusion.enabled = isAmbient;
    }

    public void AmbientOcclusion()
    {
        if (!auto)
        {
            ChangeQuality((int)QualityState.Custom);
            qualityDrop.value = (int)QualityState.Custom;
        }
        if (!isAmbient)
        {
            isAmbient = true;
        }
        else
        {
            isAmbient = false;
        }
        ambientOcclusionImage.SetActive(isAmbient);
        post.ambientOcclusion.enabled = isAmbient;
        PlayerPrefsHelper.SetBool("IsAmbientOcclusion", isAmbient);
    }


    void SetDepthOfField()
    {
        isDepth = PlayerPrefsHelper.GetBool("IsDepthOfField", false);
        depthOfFieldImage.SetActive(isDepth);
        post.depthOfField.enabled = isDepth;
    }

    public void DepthOfField()
    {
        if (!auto)
        {
            ChangeQuality((int)QualityState.Custom);
            qualityDrop.value = (int)QualityState.Custom;
        }
        if (!isDepth)
        {
            isDepth = true;
        }
        else
        {
            isDepth = false;
        }
        depthOfFieldImage.SetActive(isDepth);
        post.depthOfField.enabled = isDepth;
        PlayerPrefsHelper.SetBool("IsDepthOfField", isDepth);
    }

    void SetMotionBlur()
    {
        isBlur = PlayerPrefsHelper.GetBool("IsMotionBlur", false);
        motionBlurImage.SetActive(isBlur);
        post.motionBlur.enabled = isBlur;
    }
    public void MotionBlur()
    {
        if (!auto)
        {
            ChangeQuality((int)QualityState.Custom);
            qualityDrop.value = (int)QualityState.Custom;
        }
        if (!isBlur)
        {
            isBlur = true;
        }
        else
        {
            isBlur = false;
        }
        motionBlurImage.SetActive(isBlur);
        post.motionBlur.enabled = isBlur;
        PlayerPrefsHelper.SetBool("IsMotionBlur", isBlur);
    }

    /// <summary>
    /// Defaults to 1; the value is shown on the slider here but reaches the player only in
    /// ChangeSensivity.
    /// </summary>
    void SetSensivity()
    {
        sens = PlayerPrefsHelper.GetFloat("Sensivity", 1f);
        sensivitySlider.value = sens;
    }
    public void ChangeSensivity()
    {
        sens = sensivitySlider.value;
        if (Player != null)
        {
            // Requires a CrossPlatformAutoSensitivity on the tagged player.
            Player.GetComponent<CrossPlatformAutoSensitivity>().ChangeSliderInGame(sens);
        }
        PlayerPrefsHelper.SetFloat("Sensivity", sens);
    }

    void SetInverse()
    {
        isInverse = PlayerPrefsHelper.GetBool("IsInvertedMouse", false);
        inverseImage.SetActive(isInverse);
    }
    /// <summary>
    /// Unlike the graphics toggles, inversion never switches the preset to Custom.
    /// </summary>
    public void InversingMouse()
    {
        if (!isInverse)
        {
            isInverse = true;
        }
        else
        {
            isInverse = false;
        }
        PlayerPrefsHelper.SetBool("IsInvertedMouse", isInverse);
        inverseImage.SetActive(isInverse);

        if (Player != null)
        {
            // Reaches the player's FPSInputController only when Start found the player.
            Player.GetComponent<FPSInputController>().isInverted = isInverse;
        }
        
        
    }
}
