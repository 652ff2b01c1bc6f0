/*
 * Cycles one sound through numbered aliases so that repeated plays use separate instances and can
 * overlap. With max_instance 3, successive calls play name1, name2, name3 and then name1 again;
 * with 0, every call plays name1.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Shared 
{
    class AudioEffect 
    {
        private String sound_name;
        private int max_instance = 0;
        private int instance_number = 0;
        public AudioEffect(String _sound, int _max_instance)
        {
            sound_name = _sound;
            max_instance = _max_instance;
        }
        public void PlaySound()
        {
            if (instance_number < max_instance)
            {
                instance_number++;
            }
            else
            {
                instance_number = 1;
            }
             
            AudioManager.PlaySound(sound_name + instance_number);
        }
    }
}
