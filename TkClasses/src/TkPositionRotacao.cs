/*
 * Tracks a profile's rotation as one of four quarter-turn positions, Top, Back, Below and Front,
 * plus a residual angle in degrees. Rotate splits an angle into whole 90-degree steps. Each step
 * advances the position around that cycle and swaps the caller's TkPositionPlane and
 * TkPositionDepth, so plane and depth stay consistent with the turn, and what remains is kept as
 * the residual. AngRotacaoGlobal turns the pair back into one angle, and SetAngRotacaoTotal undoes
 * the current quarter turns on plane and depth before rotating again from Top.
 */
using System;

namespace TkClasses
{
    internal class TkPositionRotacao
    {
        /// <summary>
        /// The starting state is Top with no residual. Both fields are internal, so code that
        /// writes them directly skips the plane and depth updates that Rotate makes.
        /// </summary>
        internal TkPosition.eTkRotation rotacao = TkPosition.eTkRotation.Top;
        internal double angRotacao = 0;

        //-------------------------------------------------------------
        internal TkPosition.eTkRotation Rotacao
        {
            get { return this.rotacao; }
            set { this.rotacao = value; }
        }
        //-------------------------------------------------------------
        internal TkPositionRotacao GetCopy()
        {
            // Copies the rotation and the residual only. The plane and depth objects are passed
            // separately and are not part of this copy.
            TkPositionRotacao n = new TkPositionRotacao();
            n.rotacao = this.rotacao;
            n.angRotacao = this.angRotacao;
            return n;
        }
        //-------------------------------------------------------------
        internal void SetRotacao(TkPosition.eTkRotation tipoRot, double angRot)
        {
            // Sets both values directly, without moving the plane or depth.
            this.rotacao = tipoRot;
            this.angRotacao = angRot;
        }
        //-------------------------------------------------------------
        internal double AngRotacao
        {
            get { return this.angRotacao; }
        }
        //-------------------------------------------------------------
        internal void SetAngRotacao(double ang, TkPositionPlane positionPlano, TkPositionDepth positionDepth)
        {
            // Angles under 90 in magnitude become the residual as they are. Larger ones clear the
            // residual and go through Rotate from the current position, so their quarter turns
            // also move plane and depth. E.g. 135 from Top gives Back with residual 45.
            if (Math.Abs(ang) >= 90)
            {
                this.angRotacao = 0;
                Rotate(ang, positionPlano, positionDepth);
            }
            else
                this.angRotacao = ang;
        }
        //-------------------------------------------------------------
        private void RotatePlanePlus90(TkPositionPlane positionPlano, TkPositionDepth positionDepth)
        {
            // A +90 step maps the old depth to the new plane (Behind to Left, Front to Right) and
            // the old plane to the new depth (Left to Front, Right to Behind), with Middle staying
            // Middle. The old plane is saved first because the second switch needs it after the
            // first switch has overwritten it. E.g. Left with Behind becomes Left with Front.
            TkPosition.eTkVigaPlane oldPlano = positionPlano.Plano;
            switch (positionDepth.Depth)
            {
                case TkPosition.eTkVigaDepth.Behind:
                    positionPlano.Plano = TkPosition.eTkVigaPlane.Left;
                    break;
                case TkPosition.eTkVigaDepth.Middle:
                    positionPlano.Plano = TkPosition.eTkVigaPlane.Middle;
                    break;
                case TkPosition.eTkVigaDepth.Front:
                    positionPlano.Plano = TkPosition.eTkVigaPlane.Right;
                    break;
            }

            switch (oldPlano)
            {
                case TkPosition.eTkVigaPlane.Left:
                    positionDepth.Depth = TkPosition.eTkVigaDepth.Front;
                    break;
                case TkPosition.eTkVigaPlane.Middle:
                    positionDepth.Depth = TkPosition.eTkVigaDepth.Middle;
                    break;
                case TkPosition.eTkVigaPlane.Right:
                    positionDepth.Depth = TkPosition.eTkVigaDepth.Behind;
                    break;
            }
        }
        //-------------------------------------------------------------
        private void RotatePlaneMinuss90(TkPositionPlane positionPlano, TkPositionDepth positionDepth)
        {
            // Inverse of RotatePlanePlus90. Behind gives Right and Front gives Left, while the old
            // Left becomes Behind and the old Right becomes Front. E.g. Left with Front returns to
            // Left with Behind.
            TkPosition.eTkVigaPlane oldPlano = positionPlano.Plano;
            switch (positionDepth.Depth)
            {
                case TkPosition.eTkVigaDepth.Behind:
                    positionPlano.Plano = TkPosition.eTkVigaPlane.Right;
                    break;
                case TkPosition.eTkVigaDepth.Middle:
                    positionPlano.Plano = TkPosition.eTkVigaPlane.Middle;
                    break;
                case TkPosition.eTkVigaDepth.Front:
                    positionPlano.Plano = TkPosition.eTkVigaPlane.Left;
                    break;
            }

            switch (oldPlano)
            {
                case TkPosition.eTkVigaPlane.Left:
                    positionDepth.Depth = TkPosition.eTkVigaDepth.Behind;
                    break;
                case TkPosition.eTkVigaPlane.Middle:
                    positionDepth.Depth = TkPosition.eTkVigaDepth.Middle;
                    break;
                case TkPosition.eTkVigaPlane.Right:
                    positionDepth.Depth = TkPosition.eTkVigaDepth.Front;
                    break;
            }

         }
        //-------------------------------------------------------------
        internal void Rotate(double angGraus, TkPositionPlane positionPlano, TkPositionDepth positionDepth)
        {
            // Positive angles step Top, Back, Below, Front and back to Top while at least 90
            // remains. E.g. 200 takes two steps, from Top to Below, and leaves 20.
            if (angGraus > 0)
            {
                while (angGraus >= 90)
                {
                    switch (this.rotacao)
                    {
                        case TkPosition.eTkRotation.Top:
                            this.rotacao = TkPosition.eTkRotation.Back;
                            break;
                        case TkPosition.eTkRotation.Back:
                            this.rotacao = TkPosition.eTkRotation.Below;
                            break;
                        case TkPosition.eTkRotation.Below:
                            this.rotacao = TkPosition.eTkRotation.Front;
                            break;
                        case TkPosition.eTkRotation.Front:
                            this.rotacao = TkPosition.eTkRotation.Top;
                            break;
                    }
                    this.RotatePlanePlus90(positionPlano, positionDepth);
                    
                    angGraus -= 90;
                }
            }
            else if (angGraus < 0)
            {
                // Negative angles step the other way, Top, Front, Below, Back, while the angle is
                // below -90. E.g. -200 takes two steps, from Top to Below, and leaves -20.
                while (angGraus < -90)
                {
                    switch (this.rotacao)
                    {
                        case TkPosition.eTkRotation.Top:
                            this.rotacao = TkPosition.eTkRotation.Front;
                            break;
                        case TkPosition.eTkRotation.Front:
                            this.rotacao = TkPosition.eTkRotation.Below;
                            break;
                        case TkPosition.eTkRotation.Below:
                            this.rotacao = TkPosition.eTkRotation.Back;
                            break;
                        case TkPosition.eTkRotation.Back:
                            this.rotacao = TkPosition.eTkRotation.Top;
                            break;
                    }
                    this.RotatePlaneMinuss90(positionPlano, positionDepth);
                    angGraus += 90;
                }
            }
            // The remainder replaces any earlier residual. An angle of 0 takes no steps and only
            // sets the residual to 0.
            this.angRotacao = angGraus;
        }
        //-------------------------------------------------------------
        public double AngRotacaoGlobal
        {
            get
            {
                // Adds the quarter-turn base (Top 0, Back 90, Below 180, Front 270) to the
                // residual, e.g. Back with 20 gives 110. The sum is not wrapped, so a negative
                // residual on Top gives a negative result.
                double rot = 0;
                switch (rotacao)
                {
                    case TkPosition.eTkRotation.Top:
                        rot = 0;
                        break;
                    case TkPosition.eTkRotation.Back:
                        rot = 90;
                        break;
                    case TkPosition.eTkRotation.Below:
                        rot = 180;
                        break;
                    case TkPosition.eTkRotation.Front:
                        rot = 270;
                        break;
                }
                return rot + this.angRotacao;
            }
        }
        //-------------------------------------------------------------
        internal void SetAngRotacaoTotal(double ang, TkPositionPlane positionPlano, TkPositionDepth positionDepth)
        {

            // Undoes the current quarter turns on plane and depth to get back to the Top state.
            // Back is one +90 step from Top, so one -90 step reverses it, and Front is one -90
            // step, so one +90 step reverses it. Below needs a half turn, where two +90 steps give
            // the same result as two -90 steps. E.g. Back with residual 10 and ang 180 ends as
            // Below with residual 0.
            switch (this.rotacao)
            {
                case TkPosition.eTkRotation.Top:
                    break;
                case TkPosition.eTkRotation.Back:
                    RotatePlaneMinuss90(positionPlano, positionDepth);
                    break;
                case TkPosition.eTkRotation.Below:
                    RotatePlanePlus90(positionPlano, positionDepth);
                    RotatePlanePlus90(positionPlano, positionDepth);
                    break;
                case TkPosition.eTkRotation.Front:
                    RotatePlanePlus90(positionPlano, positionDepth);
                    break;
            }
            // The residual does not affect plane or depth, so resetting it needs no undo step
            // before the new rotation.
            this.rotacao = TkPosition.eTkRotation.Top;
            this.angRotacao = 0;
            Rotate(ang, positionPlano, positionDepth);
            
        }

        //-------------------------------------------------------------
    }
}
