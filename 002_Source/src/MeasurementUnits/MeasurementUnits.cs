/*
 * Wraps a sampling unit as an option object, with two shared instances, PercentUnit and RowsUnit,
 * which FromUnit returns for the matching unit. ToString gives the keyword PERCENT or ROWS, and
 * both methods throw for any other unit.
 */
using System;
using System.Runtime.CompilerServices;

namespace MeasurementUnits {
	internal class MeasurementUnitOption
	{
		private Devart.DbForge.SampleMeasurementUnit unit;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MeasurementUnitOption(Devart.DbForge.SampleMeasurementUnit sampleUnit) { SetUnit(sampleUnit); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Devart.DbForge.SampleMeasurementUnit GetUnit() {
			return unit;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetUnit(Devart.DbForge.SampleMeasurementUnit sampleUnit) {
			unit = sampleUnit;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static MeasurementUnitOption FromUnit(Devart.DbForge.SampleMeasurementUnit sampleUnit) {
			// Returns the shared instances, so a given unit maps to the same object each time; for
			// example, Rows gives RowsUnit.
			switch (sampleUnit) {
				case Devart.DbForge.SampleMeasurementUnit.Percent:
					return MeasurementUnitOption.PercentUnit;
				case Devart.DbForge.SampleMeasurementUnit.Rows:
					return MeasurementUnitOption.RowsUnit;
				default:
					throw new System.NotSupportedException(sampleUnit.ToString());
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString() {
			switch (GetUnit()) {
				case Devart.DbForge.SampleMeasurementUnit.Percent:
					return "PERCENT";
				case Devart.DbForge.SampleMeasurementUnit.Rows:
					return "ROWS";
				default:
					throw new System.NotImplementedException(GetUnit().ToString());
			}
		}
		public static MeasurementUnitOption PercentUnit = new MeasurementUnitOption(Devart.DbForge.SampleMeasurementUnit.Percent);
		public static MeasurementUnitOption RowsUnit = new MeasurementUnitOption(Devart.DbForge.SampleMeasurementUnit.Rows);
	}
}
