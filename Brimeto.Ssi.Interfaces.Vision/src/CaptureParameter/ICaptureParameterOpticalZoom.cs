namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Optical zoom capture parameter.
    /// </summary>
    public interface ICaptureParameterOpticalZoom: IGeneralCaptureParameter
    {
        /// <summary>
        /// Returns the number of available steps.
        /// </summary>        
        int NumberOfSteps { get; }

        /// <summary>
        /// Sets and returns the zoom step to use.
        /// </summary>
        int ZoomStep { get; set; }

        /// <summary>
        /// Returns the magnification of the specified zoom step.
        /// </summary>        
        /// <param name="zoomStep">The zoom step to check the magnification.</param>
        /// <returns>Returns the magnification of the specified zoom step.</returns>
        double GetMagnification(int zoomStep);
    }
}
