/*
 * Holds a step row together with its drawing point, its shape and an optional second shape named
 * yesShape, checked once in the constructor and read-only afterwards.
 */
using System;
using Galdevia.ProVision.Visio;
using System.Drawing;

namespace Galdevia.ProVision.VV.Data
{
    internal class StepElement
    {
        private readonly VVTables.StepRow mStep;
        private readonly Point mPoint;
        private readonly Shape mShape;
        private readonly Shape mYesShape;

        public StepElement(VVTables.StepRow step, Point point,
                           Shape shape,
                           Shape yesShape)
        {
            // Only step and shape are required; yesShape may be null and is stored as given.
            if (step == null || shape == null)
            {
                throw new ArgumentNullException("Undefined step or shape.");
            }

            mStep = step;
            mPoint = point;
            mShape = shape;
            mYesShape = yesShape;
        }

        public VVTables.StepRow Step
        {
            get { return mStep; }
        }

        public Point Point
        {
            get { return mPoint; }
        }

        public Shape Shape
        {
            get { return mShape; }
        }

        public Shape YesShape
        {
            get { return mYesShape; }
        }
    }
}
