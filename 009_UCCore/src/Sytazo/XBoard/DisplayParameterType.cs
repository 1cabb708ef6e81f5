namespace UC.Core.Sytazo.XBoard;

/// <summary>
/// Values are implicit and start at 0 in listed order. Inserting a member renumbers all later ones.
/// </summary>
public enum DisplayParameterType
{
    BackLight,      //背光
    Contrast,       //对比度
    PictureMode,    //图像模式
    AutoLightEnable,    //自动感光检测状态
    DynamicContrastEnable,  //动态对比度
    ColorSpace,     //色域
    ColorTemp,      //色温选择
}
