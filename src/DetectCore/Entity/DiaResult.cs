namespace SparkDotNetCore.DetectCore.Entity
{
    /// <summary>
    /// The native detection reply. Status is SUCCESS on a good run, and ErrorMsg tells why it was
    /// not. A measurement set left out of the reply reads as zeros.
    /// </summary>
    public class DiaResult
    {
        public string Status { get; set; }
        public string ErrorMsg { get; set; }
        public CrownAngleDetail CrownAngleDetail { get; set; } = new CrownAngleDetail();
        public CrownHeightDetail CrownHeightDetail { get; set; } = new CrownHeightDetail();
        public DiameterDetail DiameterDetail { get; set; } = new DiameterDetail();
        public GirdleBezelDetail GirdleBezelDetail { get; set; } = new GirdleBezelDetail();
        public GirdleBoneDetail GirdleBoneDetail { get; set; } = new GirdleBoneDetail();
        public GirdleValleyDetail GirdleValleyDetail { get; set; } = new GirdleValleyDetail();
        public LowerHalvesRatioDetail LowerHalvesRatioDetail { get; set; } = new LowerHalvesRatioDetail();
        public PavAngleDetail PavAngleDetail { get; set; } = new PavAngleDetail();
        public PavDepthDetail PavDepthDetail { get; set; } = new PavDepthDetail();
        public StarAngleDetail StarAngleDetail { get; set; } = new StarAngleDetail();
        public StarDetail StarDetail { get; set; } = new StarDetail();
        public TableDetail TableDetail { get; set; } = new TableDetail();
        public TwistDetail TwistDetail { get; set; } = new TwistDetail();
        public UpperHalfAngleDetail UpperHalfAngleDetail { get; set; } = new UpperHalfAngleDetail();
    }
}
