namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Brightness reference window capture parameter.
    /// </summary>
    public interface ICaptureParameterBrightnessReferenceWindow: IGeneralCaptureParameter
    {
        /// <summary>
        /// Sets and returns the position of the center column of the window. 
        /// </summary>       
        double NormalizedCenterColumn { get; set; }

        /// <summary>
        /// Sets and returns the position of the center row of the window. 
        /// </summary>               
        double NormalizedCenterRow { get; set; }

        /// <summary>
        /// Sets and returns the width of the reference window.
        /// </summary>                
        double NormalizedWindowSize { get; set; }

    }
}
