// Stand-in for the MotionFramework library (MotionFramework.Utility): a timer driven by the caller's
// elapsed time.
namespace MotionFramework.Utility
{
    public class Timer
    {
        private readonly float _delay;
        private readonly float _interval;
        private float _elapsed;
        private bool _started;

        private Timer(float delay, float interval)
        {
            _delay = delay;
            _interval = interval;
        }

        /// <summary>
        /// Fires once the delay has passed, then again each interval.
        /// </summary>
        public static Timer CreatePepeatTimer(float delay, float interval)
        {
            return new Timer(delay, interval);
        }

        /// <summary>
        /// Adds the elapsed time; true on each update where the timer fires.
        /// </summary>
        public bool Update(float deltaTime)
        {
            _elapsed += deltaTime;
            if (!_started)
            {
                if (_elapsed < _delay)
                {
                    return false;
                }
                _started = true;
                _elapsed -= _delay;
            }
            if (_elapsed < _interval)
            {
                return false;
            }
            _elapsed -= _interval;
            return true;
        }
    }
}
