/*
 * Latches a "modified" flag, stored in the case's model state, the first time anything changes in
 * a watched part of a Dml case. The constructor runs Start, which clears the flag and attaches two
 * handlers to PropertyChanged and ListChanged events across the case tree, including objects held
 * inside several lists. Any event goes through the IsModified setter, which writes true to the
 * shared flag and calls Stop to detach every handler, so later edits raise no calls here. Watching
 * resumes only when Start is called again.
 */
using System.ComponentModel;
using Dml;

namespace O4W
{
    class DmlListener
    {
        /// <summary>
        /// The case whose object tree is watched. It is fixed for the listener's lifetime, so Start
        /// and Stop always walk from the same root, though the collections beneath it may hold
        /// different items on each walk.
        /// </summary>
        private readonly Dml.Case _case;
        /// <summary>
        /// True between Start and Stop. Stop checks and clears it before doing anything else, so a
        /// second Stop returns at once without touching the events, whether it comes from the
        /// finalizer, an explicit call or the setter.
        /// </summary>
        private bool _started;
        public DmlListener(Dml.Case myCase)
        {
            _case = myCase;
            // Watching begins at construction, so the flag is cleared as soon as the listener
            // exists.
            Start();
        }

        /// <summary>
        /// Detaches the handlers if they are still attached. After an earlier Stop, the _started
        /// guard makes this call do nothing.
        /// </summary>
        ~DmlListener()
        {
            Stop();
        }

        /// <summary>
        /// The flag is read from and written to the case's model state rather than held in this
        /// object. A value that other code writes there is what this property returns.
        /// </summary>
        public bool IsModified
        {
            get { return _case.ApplicationData.O4WData.ModelState.DmlModified; }
            set
            {
                _case.ApplicationData.O4WData.ModelState.DmlModified = value;
                // Writing true is a one-way switch: the flag is stored first, then every handler
                // is detached. Writing false only clears the flag and attaches nothing, so Start
                // is needed to resume watching.
                if (value)
                {
                    Stop();
                }
            }
        }

        /// <summary>
        /// Clears the flag and subscribes. The false written here never reaches Stop. Every
        /// subscription added here needs a matching removal in Stop, which repeats this walk step
        /// by step; otherwise that handler stays attached after stopping.
        /// </summary>
        public void Start()
        {
            IsModified = false;
            _started = true;
            _case.ApplicationData.O4WData.Conversion.PropertyChanged += OnPropertyChanged;
            _case.CaseDescription.PropertyChanged += OnPropertyChanged;
            _case.Well.Survey.SurveySection.ListChanged += OnListChanged;
            _case.Well.Survey.PropertyChanged += OnPropertyChanged;
            _case.Well.WellTopology.PropertyChanged += OnPropertyChanged;
            _case.Well.WellboreGeometry.Riser.ListChanged += OnListChanged;
            _case.Well.WellboreGeometry.WellboreSection.ListChanged += OnListChanged;
            // Per-item handlers are attached only to items present now. Items added later are not
            // hooked, but adding one raises the list's ListChanged event, which already marks the
            // case modified and stops the listener.
            foreach (var wellboreSection in _case.Well.WellboreGeometry.WellboreSection)
            {
                wellboreSection.WellboreComponent.PropertyChanged += OnPropertyChanged;
                wellboreSection.WellboreComponent.Thermophysical.PropertyChanged += OnPropertyChanged;
                // MaterialBelow is optional. A section without one is skipped here, and Stop
                // applies the same check.
                if (wellboreSection.MaterialBelow != null)
                    wellboreSection.MaterialBelow.PropertyChanged += OnPropertyChanged;
            }
            _case.Well.Tubing.ListChanged += OnListChanged;
            foreach (var tube in _case.Well.Tubing)
            {
                // Each tube is watched only through its Tubular list's row changes. No property
                // handler is attached to the tube or its entries.
                tube.Tubular.ListChanged += OnListChanged;
            }

            _case.Well.PropertyChanged += OnPropertyChanged;
            _case.Well.Equipment.ProductionEquipment.ListChanged += OnListChanged;
            // Only four equipment kinds have a nested list watched. Any other kind is covered only
            // by the ProductionEquipment list itself. The else-if chain tests the types in order,
            // so the first matching type decides which list is hooked.
            foreach (var productionEquipment in _case.Well.Equipment.ProductionEquipment)
            {
                if (productionEquipment is Dml.Valve)
                {
                    ((Dml.Valve)productionEquipment).Opening.ListChanged += OnListChanged;
                }
                else if (productionEquipment is Dml.Casingchoke)
                {
                    ((Dml.Casingchoke)productionEquipment).Opening.ListChanged += OnListChanged;
                }
                else if (productionEquipment is Dml.SourceInflow)
                {
                    ((Dml.SourceInflow)productionEquipment).SourceInflowTimeSeries.ListChanged += OnListChanged;
                }
                else if (productionEquipment is Dml.ElectricSubmersiblePump)
                {
                    ((Dml.ElectricSubmersiblePump)productionEquipment).RotationalSpeeds.ListChanged += OnListChanged;
                }
            }

            _case.TemperatureProperties.AmbientConditions.TemperatureSection.ListChanged += OnListChanged;
            _case.TemperatureProperties.AmbientConditions.AirVelocitySection.ListChanged += OnListChanged;
            _case.TemperatureProperties.AmbientConditions.WaterVelocitySection.ListChanged += OnListChanged;
            _case.TemperatureProperties.AmbientConditions.ThermophysicalSection.ListChanged += OnListChanged;
            foreach (ThermophysicalSection thermophysicalSection in _case.TemperatureProperties.AmbientConditions.ThermophysicalSection)
            {
                // Only the properties object of each ambient section is hooked. Changes to the
                // section itself show up only through the ThermophysicalSection list.
                thermophysicalSection.ThermophysicalProperties.PropertyChanged += OnPropertyChanged;
            }
            _case.Well.WellboreGeometry.AnnulusFluid.ListChanged += OnListChanged;
            foreach (var annulusFluid in _case.Well.WellboreGeometry.AnnulusFluid)
            {
                annulusFluid.Fluid.PropertyChanged += OnPropertyChanged;
                annulusFluid.Fluid.ThermophysicalProperties.PropertyChanged += OnPropertyChanged;
            }

            _case.Operation.PvtFilename.ListChanged += OnListChanged;
            _case.Geology.ReservoirInflow.ListChanged += OnListChanged;
            // Reservoir inflow is watched three levels deep. For each inflow, the zone, the IPR
            // properties and the time-series list are hooked, then each time section's reservoir
            // and the objects nested in it.
            foreach (var reservoirInflow in _case.Geology.ReservoirInflow)
            {
                reservoirInflow.InflowZone.PropertyChanged += OnPropertyChanged;
                reservoirInflow.IprProperties.PropertyChanged += OnPropertyChanged;
                reservoirInflow.ReservoirInflowTimeSeries.ListChanged += OnListChanged;
                foreach (var timeSection in reservoirInflow.ReservoirInflowTimeSeries)
                {
                    timeSection.Reservoir.PropertyChanged += OnPropertyChanged;
                    timeSection.Reservoir.Water.PropertyChanged += OnPropertyChanged;
                    timeSection.Reservoir.Oil.PropertyChanged += OnPropertyChanged;
                    timeSection.Reservoir.A.PropertyChanged += OnPropertyChanged;
                    timeSection.Reservoir.B.PropertyChanged += OnPropertyChanged;
                    timeSection.Reservoir.C.PropertyChanged += OnPropertyChanged;
                    timeSection.Reservoir.HorIprPermeabilities.PropertyChanged += OnPropertyChanged;
                }
                reservoirInflow.PlotVariables.ListChanged += OnListChanged;
            }

            _case.Production.PropertyChanged += OnPropertyChanged;
            _case.Production.AnnulusBoundaryCondition.PropertyChanged += OnPropertyChanged;
            _case.Production.AnnulusBoundaryCondition.BoundaryConditionTimeSerie.ListChanged += OnListChanged;
            _case.Production.WellBottomBoundaryCondition.PropertyChanged += OnPropertyChanged;
            _case.Production.WellBottomBoundaryCondition.BoundaryConditionTimeSerie.ListChanged += OnListChanged;
            _case.Production.ProductionBoundaryCondition.ListChanged += OnListChanged;
            // Each production boundary condition gets its own property handler and one on its
            // time-series list. The list holding them is hooked separately above.
            foreach (var boundaryCondition in _case.Production.ProductionBoundaryCondition)
            {
                boundaryCondition.PropertyChanged += OnPropertyChanged;
                boundaryCondition.BoundaryConditionTimeSerie.ListChanged += OnListChanged;
            }
            _case.Operation.StartupConditions.AnnulusPressure.ListChanged += OnListChanged;
            _case.Operation.StartupConditions.AnnulusVoidfraction.ListChanged += OnListChanged;
            _case.Operation.StartupConditions.AnnulusWatercut.ListChanged += OnListChanged;
            _case.Operation.StartupConditions.AnnulusDrillingFluid.ListChanged += OnListChanged;
            _case.Operation.StartupConditions.AnnulusMassflow.ListChanged += OnListChanged;
            _case.TemperatureProperties.AnnulusTemperature.TemperatureSection.ListChanged += OnListChanged;
            _case.Operation.StartupConditions.DrillstringConditions.ListChanged += OnListChanged;
            // Each drillstring condition is hooked for its own properties and for each of its five
            // startup profile lists.
            foreach (var drillstringCondition in _case.Operation.StartupConditions.DrillstringConditions)
            {
                drillstringCondition.PropertyChanged += OnPropertyChanged;
                drillstringCondition.DrillstringPressure.ListChanged += OnListChanged;
                drillstringCondition.DrillstringVoidfraction.ListChanged += OnListChanged;
                drillstringCondition.DrillstringWatercut.ListChanged += OnListChanged;
                drillstringCondition.DrillstringDrillingFluid.ListChanged += OnListChanged;
                drillstringCondition.DrillstringMassflow.ListChanged += OnListChanged;
            }

            _case.Production.Observations.PropertyChanged += OnPropertyChanged;
            _case.Production.Observations.OutputVariable.ListChanged += OnListChanged;
            _case.Production.Observations.ProfileVariable.ListChanged += OnListChanged;
            _case.Production.Observations.TrendVariable.ListChanged += OnListChanged;
        }

        /// <summary>
        /// Sender and arguments are ignored, so any list change of any kind, from any watched list,
        /// marks the case modified and, through the setter, detaches every handler. Example: a row
        /// edited in the survey sections raises ListChanged, IsModified becomes true, DmlModified
        /// is written true, Stop runs, and further edits raise no calls until Start.
        /// </summary>
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            IsModified = true;
        }

        /// <summary>
        /// Works the same way as OnListChanged for property notifications. Which property changed
        /// is not examined.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            IsModified = true;
        }

        /// <summary>
        /// Detaches every handler that Start attached, in the same order and with the same null and
        /// type checks.
        /// </summary>
        public void Stop()
        {
            if (!_started)
                return;
            // The flag is cleared before any handler is removed, so a repeated call exits at the
            // guard above.
            _started = false;

            _case.ApplicationData.O4WData.Conversion.PropertyChanged -= OnPropertyChanged;
            _case.CaseDescription.PropertyChanged -= OnPropertyChanged;
            _case.Well.Survey.SurveySection.ListChanged -= OnListChanged;
            _case.Well.Survey.PropertyChanged -= OnPropertyChanged;
            _case.Well.WellTopology.PropertyChanged -= OnPropertyChanged;

            _case.Well.WellboreGeometry.Riser.ListChanged -= OnListChanged;
            _case.Well.WellboreGeometry.WellboreSection.ListChanged -= OnListChanged;
            foreach (var wellboreSection in _case.Well.WellboreGeometry.WellboreSection)
            {
                wellboreSection.WellboreComponent.PropertyChanged -= OnPropertyChanged;
                wellboreSection.WellboreComponent.Thermophysical.PropertyChanged -= OnPropertyChanged;
                if (wellboreSection.MaterialBelow != null)
                    wellboreSection.MaterialBelow.PropertyChanged -= OnPropertyChanged;
            }
            _case.Well.Tubing.ListChanged -= OnListChanged;
            foreach (var tube in _case.Well.Tubing)
            {
                tube.Tubular.ListChanged -= OnListChanged;
            }

            _case.Well.PropertyChanged -= OnPropertyChanged;
            _case.Well.Equipment.ProductionEquipment.ListChanged -= OnListChanged;
            foreach (var productionEquipment in _case.Well.Equipment.ProductionEquipment)
            {
                if (productionEquipment is Dml.Valve)
                {
                    ((Dml.Valve)productionEquipment).Opening.ListChanged -= OnListChanged;
                }
                else if (productionEquipment is Dml.Casingchoke)
                {
                    ((Dml.Casingchoke)productionEquipment).Opening.ListChanged -= OnListChanged;
                }
                else if (productionEquipment is Dml.SourceInflow)
                {
                    ((Dml.SourceInflow)productionEquipment).SourceInflowTimeSeries.ListChanged -= OnListChanged;
                }
                else if (productionEquipment is Dml.ElectricSubmersiblePump)
                {
                    ((Dml.ElectricSubmersiblePump)productionEquipment).RotationalSpeeds.ListChanged -= OnListChanged;
                }
            }

            _case.TemperatureProperties.AmbientConditions.TemperatureSection.ListChanged -= OnListChanged;
            _case.TemperatureProperties.AmbientConditions.AirVelocitySection.ListChanged -= OnListChanged;
            _case.TemperatureProperties.AmbientConditions.WaterVelocitySection.ListChanged -= OnListChanged;
            _case.TemperatureProperties.AmbientConditions.ThermophysicalSection.ListChanged -= OnListChanged;
            foreach (ThermophysicalSection thermophysicalSection in _case.TemperatureProperties.AmbientConditions.ThermophysicalSection)
            {
                thermophysicalSection.ThermophysicalProperties.PropertyChanged -= OnPropertyChanged;
            }
            _case.Well.WellboreGeometry.AnnulusFluid.ListChanged -= OnListChanged;
            foreach (var annulusFluid in _case.Well.WellboreGeometry.AnnulusFluid)
            {
                annulusFluid.Fluid.PropertyChanged -= OnPropertyChanged;
                annulusFluid.Fluid.ThermophysicalProperties.PropertyChanged -= OnPropertyChanged;
            }

            _case.Operation.PvtFilename.ListChanged -= OnListChanged;
            _case.Geology.ReservoirInflow.ListChanged -= OnListChanged;
            foreach (var reservoirInflow in _case.Geology.ReservoirInflow)
            {
                reservoirInflow.InflowZone.PropertyChanged -= OnPropertyChanged;
                reservoirInflow.IprProperties.PropertyChanged -= OnPropertyChanged;
                reservoirInflow.ReservoirInflowTimeSeries.ListChanged -= OnListChanged;
                foreach (var timeSection in reservoirInflow.ReservoirInflowTimeSeries)
                {
                    timeSection.Reservoir.PropertyChanged -= OnPropertyChanged;
                    timeSection.Reservoir.Water.PropertyChanged -= OnPropertyChanged;
                    timeSection.Reservoir.Oil.PropertyChanged -= OnPropertyChanged;
                    timeSection.Reservoir.A.PropertyChanged -= OnPropertyChanged;
                    timeSection.Reservoir.B.PropertyChanged -= OnPropertyChanged;
                    timeSection.Reservoir.C.PropertyChanged -= OnPropertyChanged;
                    timeSection.Reservoir.HorIprPermeabilities.PropertyChanged -= OnPropertyChanged;
                }
                reservoirInflow.PlotVariables.ListChanged -= OnListChanged;
            }

            _case.Production.PropertyChanged -= OnPropertyChanged;
            _case.Production.AnnulusBoundaryCondition.PropertyChanged -= OnPropertyChanged;
            _case.Production.AnnulusBoundaryCondition.BoundaryConditionTimeSerie.ListChanged -= OnListChanged;
            _case.Production.WellBottomBoundaryCondition.PropertyChanged -= OnPropertyChanged;
            _case.Production.WellBottomBoundaryCondition.BoundaryConditionTimeSerie.ListChanged -= OnListChanged;
            _case.Production.ProductionBoundaryCondition.ListChanged -= OnListChanged;
            foreach (var boundaryCondition in _case.Production.ProductionBoundaryCondition)
            {
                boundaryCondition.PropertyChanged -= OnPropertyChanged;
                boundaryCondition.BoundaryConditionTimeSerie.ListChanged -= OnListChanged;
            }
            _case.Operation.StartupConditions.AnnulusPressure.ListChanged -= OnListChanged;
            _case.Operation.StartupConditions.AnnulusVoidfraction.ListChanged -= OnListChanged;
            _case.Operation.StartupConditions.AnnulusWatercut.ListChanged -= OnListChanged;
            _case.Operation.StartupConditions.AnnulusDrillingFluid.ListChanged -= OnListChanged;
            _case.Operation.StartupConditions.AnnulusMassflow.ListChanged -= OnListChanged;
            _case.TemperatureProperties.AnnulusTemperature.TemperatureSection.ListChanged -= OnListChanged;
            _case.Operation.StartupConditions.DrillstringConditions.ListChanged -= OnListChanged;
            foreach (var drillstringCondition in _case.Operation.StartupConditions.DrillstringConditions)
            {
                drillstringCondition.PropertyChanged -= OnPropertyChanged;
                drillstringCondition.DrillstringPressure.ListChanged -= OnListChanged;
                drillstringCondition.DrillstringVoidfraction.ListChanged -= OnListChanged;
                drillstringCondition.DrillstringWatercut.ListChanged -= OnListChanged;
                drillstringCondition.DrillstringDrillingFluid.ListChanged -= OnListChanged;
                drillstringCondition.DrillstringMassflow.ListChanged -= OnListChanged;
            }

            _case.Production.Observations.PropertyChanged -= OnPropertyChanged;
            _case.Production.Observations.OutputVariable.ListChanged -= OnListChanged;
            _case.Production.Observations.ProfileVariable.ListChanged -= OnListChanged;
            _case.Production.Observations.TrendVariable.ListChanged -= OnListChanged;
        }
    }

}
