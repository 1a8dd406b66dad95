/*
 * Tracks one active session and the iterations started under it. InitSession creates the session
 * through the injected factory; StartIteration requires that session and appends a new iteration,
 * keeping the latest in sessionIteration; CloseSession drops the session and the recorded list.
 */
using System.Collections.Generic;
using Fenvato.Core.Services.Statistic.Factories;
using Fenvato.Core.Services.Statistic.Interfaces;
using Fenvato.HotelRetail.Statistic.Exceptions;

namespace Fenvato.HotelRetail.Statistic
{
    public class StatisticService : IStatisticService
    {
        private readonly IStatisticSessionFactory sessionFactory;
        private readonly IStatisticSessionIterationFactory sessionIterationFactory;
        private IStatisticSession session;
        private IStatisticSessionIteration sessionIteration;
        private readonly List<IStatisticSessionIteration> sessionIterations;

        public StatisticService(IStatisticSessionFactory sessionFactory, IStatisticSessionIterationFactory sessionIterationFactory)
        {
            this.sessionFactory = sessionFactory;
            this.sessionIterationFactory = sessionIterationFactory;
            sessionIterations = new List<IStatisticSessionIteration>();
        }

        public void InitSession(IStatisticSessionInfo sessionInfo)
        {
            // Calling this again replaces the session but keeps iterations already in the list
            // until CloseSession.
            session = sessionFactory.Create(sessionInfo);
        }

        public void StartIteration()
        {
            if (session == null)
            {
                throw new StatisticSessionNotInitialized();
            }

            // Every iteration carries the current session's id, so the list ties each entry back
            // to its session.
            sessionIteration = sessionIterationFactory.Create(session.SessionId);
            sessionIterations.Add(sessionIteration);
        }

        public void CloseSession()
        {
            session = null;
            sessionIterations.Clear();
        }
    }
}
