namespace SparkDotNetCore.DetectCore.Entity
{
    /// <summary>
    /// The stone to inspect. It is sent to the native library as snake_case JSON: {"obj":"..."}.
    /// </summary>
    public class Diamond
    {
        /// <summary>
        /// The path of the stone's 3D model, an .obj file.
        /// </summary>
        public string Obj { get; set; }
    }
}
