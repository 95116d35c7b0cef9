namespace CalculateEngine
{
	/// <summary>
	/// Holds the measurement settings the uncertainty calculation needs; each value is in the unit
	/// noted beside it.
	/// </summary>
	interface IAlgorithmParameters
	{
        double Temperature { get; set; } // Kelvin
        double EffectiveBW { get; set; } // Hz
        /// <summary>
        /// Match values are real reflection magnitudes, not dB.
        /// </summary>
        double TerminationMatch { get; set; } //real magnitude of device termination
        double RCVRMatch { get; set; } // real magnitude of receiver input impedence connected to device output
        double ReceiverGain { get; set; } // dB
        double Receiver1dbCompression { get; set; } // dbm
        double NetIFBW { get; set; } // Hz
        double NumberRMSSamplePoints { get; set; } // UNITLESS
        /// <summary>
        /// Number of time domain sweeps averaged together in the receiver; unitless.
        /// </summary>
        double NumberSweepBySweepAveraging { get; set; } // # time domain sweeps averaged together in receiver
        double PowerSensorAccuracy { get; set; } // +/- linear
        double SourceMatch { get; set; } // real magnitude of source output, connected to RF output of device
        double ReceiverCalPowerLevel { get; set; } // dBm
        double PowerSensorMatch { get; set; } // real magnitude of power sensor
        double DesiredUncertaintyValue { get; set; } // dB
        double ReceiverNoiseFigure { get; set; } // dB
	}
}
