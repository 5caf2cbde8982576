/*
 * Counts down per-skill timers and, when one expires, asks the Skills object to spawn that timer's
 * controllers. TimerController holds the list. Each fixed step, TimerTick subtracts
 * Time.fixedDeltaTime from every timer. CheckFinishTimer then calls SpawnControllers with each
 * expired timer's Id and drops those timers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HeroSkills
{
    public class Timer
    {
        private float initialTime;

        public Timer(int id, float time)
        {
            Id = id;
            initialTime = time;
            Duration = time;
        }

        public void UpdateDuration(float deltaTime)
        {
            // Clamping keeps Duration between 0 and the starting time. A 2 s timer ticked at 0.02
            // s reaches exactly 0 after 100 ticks and never goes negative. A positive delta can
            // refill it, but never past its start.
            Duration = Mathf.Clamp(Duration + deltaTime, 0f, initialTime);
        }

        public void ResetTime()
        {
            Duration = initialTime;
        }

        public int Id { get; private set; }

        public float Duration { get; private set; }

        public bool isRemovableInInteract { get; private set; }
    }

    public class TimerController
    {
        private List<Timer> listTimers;
        private Skills skills;

        public TimerController(Skills skills)
        {
            this.skills = skills;
            listTimers = new List<Timer>();
        }

        public void AddTimer(Timer timer)
        {
            listTimers.Add(timer);
        }

        /// <summary>
        /// Removal matches on Id, so every timer sharing a listed Id is removed, and listed Ids
        /// that are not present are ignored.
        /// </summary>
        public void RemoveTimers(List<int> listIndex)
        {
            listTimers.RemoveAll(x => listIndex.Contains(x.Id));
        }

        public void Clear()
        {
            listTimers.Clear();
        }

        public void TimerTick()
        {
            UpdateTimers(-Time.fixedDeltaTime);
        }

        private void UpdateTimers(float deltaTime)
        {
            for (int i = 0; i < listTimers.Count; i++)
            {
                listTimers[i].UpdateDuration(deltaTime);
            }
        }

        /// <summary>
        /// SpawnControllers runs in list order for every expired timer before any of them is
        /// removed; a timer counts as expired at a Duration of 0 or below.
        /// </summary>
        public void CheckFinishTimer()
        {
            for (int i = 0; i < listTimers.Count; i++)    
            {
                if (listTimers[i].Duration <= 0f)
                {
                    skills.SpawnControllers(listTimers[i].Id);
                }
            }
            listTimers.RemoveAll(timer => timer.Duration <= 0f);
        }
    }
}
