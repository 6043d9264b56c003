/*
 * Models a timing line and decides when a moving position crosses it. The gate is a segment Width
 * long, centred on a GPS position and laid across that position's direction. It is kept in
 * rectangular coordinates from a spherical earth model and rebuilt by RecalculateGate whenever the
 * position, width, latitude, longitude or heading changes. PassCheck takes two consecutive fixes
 * and checks whether the step between them crosses the gate heading roughly the gate's way. On a
 * crossing it interpolates the time, speed and heading there, stores them as LastPass and sets
 * ElapsedTime from the previous pass. ClearPass forgets the pass state, and the XmlElement
 * properties form the persisted gate.
 */
using System;
using Cydania.Cartography;
using Cydania.Geometry;
using Cydania.Gps;
using System.Xml.Serialization;

namespace Cydania.LapTimer
{
    public class Gate
    {
        /// <summary>
        /// One model shared by all gates, so gate segments and travel segments share one
        /// rectangular frame.
        /// </summary>
        private static readonly PlanetModel planetModel = new SphericalEarthModel();

        /// <summary>
        /// Centre of the gate in the rectangular frame, set by RecalculateGate.
        /// </summary>
        private PointD xy;
        private LineD gate;

        protected string name;
        protected TimeSpan elapsedTime = TimeSpan.Zero;
        protected GPSPosition position;
        protected double width;
        protected GPSPosition lastPass;
        protected GateType gateType = GateType.StartFinish;
        protected int ordinal;

        /// <summary>
        /// Parameterless for XmlSerializer; the segment is first built when a setter such as
        /// Latitude, Longitude or Width assigns a new value, as deserialization does.
        /// </summary>
        public Gate()
        {
            position = new GPSPosition();
        }

        public Gate(string name, GPSPosition position, double width, GateType gateType, int splitOrdinal)
        {
            this.position = position;
            this.width = width;
            this.name = name;

            this.lastPass = null;
            this.ordinal = splitOrdinal;
            this.gateType = gateType;

            RecalculateGate();
        }

        /// <summary>
        /// Lays a segment Width long on the x axis and centres it on the origin. It then turns the
        /// segment by the position's counter-clockwise direction less 90 degrees, so it lies across
        /// that direction, and moves it to the gate centre. Width 20 gives (-10,0) to (10,0) before
        /// rotation; rotating about the origin before the move keeps the turn about the segment's
        /// middle.
        /// </summary>
        private void RecalculateGate()
        {
            xy = planetModel.ToRectangular(new AngularCoordinateD(position.Latitude.Radians, position.Longitude.Radians));

            gate.Start = PointD.Zero;
            gate.End = new PointD(width, 0);

            gate.Translate(-(width / 2), 0);
            gate.Rotate(PointD.Zero, position.CCWDirection - MathSupport.Radians(90));

            gate.Translate(xy.X, xy.Y);
        }

        public bool PassCheck(GPSPosition a, GPSPosition b)
        {
            AngularCoordinateD angularA = new AngularCoordinateD(a.Latitude.Radians, a.Longitude.Radians);
            AngularCoordinateD angularB = new AngularCoordinateD(b.Latitude.Radians, b.Longitude.Radians);

            LineD travel = new LineD(
                planetModel.ToRectangular(angularA),
                planetModel.ToRectangular(angularB)
                );

            // Check for parallel/perpendicular
            double directionDifference = Math.Abs(travel.Direction - Direction);
            // Directions on either side of the zero angle differ by close to a full turn, so the
            // difference is taken the short way round.
            if (directionDifference > Math.PI)
                directionDifference = 2 * Math.PI - directionDifference;
            // Only crossings within 90 degrees of the gate's direction count, so crossing the line
            // the wrong way is not a pass.
            if (directionDifference >= MathSupport.Radians(90))
                return false;

            // A NaN point means the step between the two fixes does not cross the gate.
            PointD crossing = gate.Intersection(travel);
            if (crossing.IsNaN)
                return false;

            AngularCoordinateD angularCrossing = planetModel.ToAngular(crossing);

            // Determine the ratio of lap distance to lap traveled distance at passage point
            double travelDistance = travel.Length;
            double passDistance = new LineD(travel.Start, crossing).Length;
            TimeSpan travelTime = b.TimeStamp - a.TimeStamp;

            // Determine Millisecond Offset at exact moment of after passage
            double millisecondOffset = MathSupport.LinearInterpolation(
                0, 0,
                travelDistance, travelTime.TotalMilliseconds,
                passDistance
                );

            // The crossing time scales linearly with distance along the step: fixes 200 ms apart
            // over 10 units, with the crossing 4 units in, give an 80 ms offset from the first
            // fix.
            DateTime passedAt = a.TimeStamp.AddMilliseconds(millisecondOffset);

            // Estimate Speed and Heading at exact moment of after passage
            double passSpeed = MathSupport.LinearInterpolation(0, a.Speed, travelDistance, b.Speed, passDistance);
            // Heading is interpolated the short way round, so 350 and 10 blend through 0 and not
            // through 180.
            double headingChange = (b.Heading - a.Heading + 540) % 360 - 180;
            // Worked example: a=350 and b=10 give headingChange 20, so the blend runs from 350 to
            // 370; halfway yields 360, which the +360 and % 360 bring back to 0.
            double passHeading = (MathSupport.LinearInterpolation(0, a.Heading, travelDistance, a.Heading + headingChange, passDistance) + 360) % 360;

            // Calculate ElapsedTime
            if (LastPass != null)
            {
                // A gate starts unpassed, so the first pass leaves the elapsed time at zero.
                ElapsedTime = passedAt - LastPass.TimeStamp;
            }

            // Stored only after ElapsedTime has read the previous pass. The position is the
            // crossing point turned back into latitude and longitude, stamped with the
            // interpolated time, speed and heading.
            LastPass = new GPSPosition(GPSCoordinate.FromRadians(angularCrossing.Latitude), GPSCoordinate.FromRadians(angularCrossing.Longitude), passedAt, passSpeed, passHeading, true);

            return true;
        }

        /// <summary>
        /// Writes the fields directly, so no LastPass, HasBeenPassed or ElapsedTime change events
        /// fire, and the next pass leaves ElapsedTime at zero.
        /// </summary>
        public void ClearPass()
        {
            lastPass = null;
            elapsedTime = TimeSpan.Zero;
        }
        
        #region Direction

        /// <summary>
        /// Direction of travel across the gate: the segment's own direction plus 90 degrees,
        /// undoing the turn in RecalculateGate. PassCheck compares the travel direction against it.
        /// </summary>
        [XmlIgnore]
        public Double Direction
        {
            get
            {
                return MathSupport.NormalizeRadians(gate.Direction + MathSupport.Radians(90));
            }
        }
        #endregion

        /// <summary>
        /// Segment ends in the rectangular frame, not in GPS coordinates.
        /// </summary>
        [XmlIgnore]
        public PointD Start
        {
            get
            {
                return gate.Start;
            }
        }

        [XmlIgnore]
        public PointD End
        {
            get
            {
                return gate.End;
            }
        }

        #region Name Event
        [XmlElement]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (value == name)
                    return;

                name = value;
                OnNameChanged();
            }
        }

        public event EventHandler NameChanged;

        protected virtual void OnNameChanged()
        {
            if (NameChanged != null)
                NameChanged(this, EventArgs.Empty);
        }
        #endregion

        #region ElapsedTime Event
        /// <summary>
        /// Time between the two latest passes; it stays zero until the gate has been passed twice
        /// since creation or ClearPass.
        /// </summary>
        [XmlIgnore]
        public TimeSpan ElapsedTime
        {
            get
            {
                return elapsedTime;
            }
            private set
            {
                if (value == elapsedTime)
                    return;

                elapsedTime = value;
                OnElapsedTimeChanged();
            }
        }

        public event EventHandler ElapsedTimeChanged;

        protected virtual void OnElapsedTimeChanged()
        {
            if (ElapsedTimeChanged != null)
                ElapsedTimeChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Position Event
        /// <summary>
        /// Replacing the position rebuilds the segment before PositionChanged fires, so handlers
        /// see the new geometry.
        /// </summary>
        [XmlIgnore]
        public GPSPosition Position
        {
            get
            {
                return position;
            }
            set
            {
                if (value == position)
                    return;

                position = value;
                RecalculateGate();
                OnPositionChanged();
            }
        }

        public event EventHandler PositionChanged;

        protected virtual void OnPositionChanged()
        {
            if (PositionChanged != null)
                PositionChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Width Event
        [XmlElement]
        public Double Width
        {
            get
            {
                return width;
            }
            set
            {
                if (value == width)
                    return;

                width = value;
                RecalculateGate();

                OnWidthChanged();
            }
        }

        public event EventHandler WidthChanged;

        protected virtual void OnWidthChanged()
        {
            if (WidthChanged != null)
                WidthChanged(this, EventArgs.Empty);
        }
        #endregion

        #region LastPass Event
        [XmlIgnore]
        public GPSPosition LastPass
        {
            get
            {
                return lastPass;
            }
            private set
            {
                if (value == lastPass)
                    return;

                // HasBeenPassed only derives from lastPass; this call just raises its change event
                // when the value goes to or from null, once lastPass holds the new value.
                bool passedChanged = (lastPass == null || value == null);
                lastPass = value;
                if (passedChanged)
                    HasBeenPassed = true;

                OnLastPassChanged();
            }
        }

        public event EventHandler LastPassChanged;

        protected virtual void OnLastPassChanged()
        {
            if (LastPassChanged != null)
                LastPassChanged(this, EventArgs.Empty);
        }
        #endregion

        #region HasBeenPassed Event
        /// <summary>
        /// Derived from lastPass: true from the first successful PassCheck until ClearPass. Its
        /// setter ignores the value and only raises the event.
        /// </summary>
        [XmlIgnore]
        public Boolean HasBeenPassed
        {
            get
            {
                return (lastPass != null);
            }
            private set
            {
                OnHasBeenPassedChanged();
            }
        }

        public event EventHandler HasBeenPassedChanged;

        protected virtual void OnHasBeenPassedChanged()
        {
            if (HasBeenPassedChanged != null)
                HasBeenPassedChanged(this, EventArgs.Empty);
        }
        #endregion

        #region SplitOrdinal
        /// <summary>
        /// Persisted under the element name Ordinal.
        /// </summary>
        [XmlElement("Ordinal")]
        public int SplitOrdinal
        {
            get
            {
                return ordinal;
            }
            set
            {
                if (value == ordinal)
                    return;

                ordinal = value;
                OnSplitOrdinalChanged();
            }
        }

        public event EventHandler SplitOrdinalChanged;

        protected virtual void OnSplitOrdinalChanged()
        {
            if (SplitOrdinalChanged != null)
                SplitOrdinalChanged(this, EventArgs.Empty);
        }
        #endregion

        #region GateType
        [XmlElement]
        public GateType GateType
        {
            get
            {
                return gateType;
            }
            set
            {
                if (value == gateType)
                    return;

                gateType = value;
                OnGateTypeChanged();
            }
        }

        public event EventHandler GateTypeChanged;

        protected virtual void OnGateTypeChanged()
        {
            if (GateTypeChanged != null)
                GateTypeChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Latitude
        [XmlElement]
        public Double Latitude
        {
            get
            {
                return position.Latitude.TotalDegrees;
            }
            set
            {
                if (value == position.Latitude.TotalDegrees)
                    return;

                // Position is changed in place, so the rectangular line is rebuilt here as well.
                position.Latitude = GPSCoordinate.FromDegrees(value);
                RecalculateGate();
                OnPositionChanged();
            }
        }
        #endregion

        #region Longitude
        /// <summary>
        /// Like Latitude, changes the position in place, in degrees, and rebuilds the segment.
        /// </summary>
        [XmlElement]
        public Double Longitude
        {
            get
            {
                return position.Longitude.TotalDegrees;
            }
            set
            {
                if (value == position.Longitude.TotalDegrees)
                    return;

                position.Longitude = GPSCoordinate.FromDegrees(value);
                RecalculateGate();
                OnPositionChanged();
            }
        }
        #endregion

        #region Heading
        /// <summary>
        /// Changes the heading in place and rebuilds the segment, but raises no change event.
        /// </summary>
        [XmlElement]
        public Double Heading
        {
            get
            {
                return position.Heading;
            }
            set
            {
                if (value == position.Heading)
                    return;

                position.Heading = value;
                RecalculateGate();
            }
        }
        #endregion
    }
}
